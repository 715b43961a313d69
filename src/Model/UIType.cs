/*
 * Selects which progress control an update event targets.
 */
namespace LanvoLia.Model
{
    public enum UIType
    {
        ProgressBar,
        Label,
    };
    
}
