using System;

namespace LanvoLia.Model
{
    /// <summary>
    /// tells the UI which control shows the install progress and what it shows
    /// </summary>
    public class UpdateUIEventArgs : EventArgs
    {
        public UIType UIControlType { get; set; }
        public string Description { get; set; }
        public int ProgressPos { get; set; }
    }
}
