// Stand-in for the application that the wizard updates: stubs/serve.sh builds it into the update package as DemoApp.exe.
// It shows that it runs and with which argument.
using System;
using System.Windows.Forms;

static class DemoApp
{
    static void Main(string[] args)
    {
        string text = "DemoApp runs with the argument: " + string.Join(" ", args);
        Console.WriteLine(text);
        MessageBox.Show(text, "DemoApp");
    }
}
