/*
 * Does the host program's part and no more: records where the standards are installed (the
 * host's installer does this), creates the teacher profile's parent key, starts the localization
 * library, then lets the teacher tag one question and prints the dialog's result.
 *   Example <question tags database> [install folder holding Standards; default: this program's]
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using ResponseUI;

static class Program
{
    const string NOTEBOOK_KEY = @"Software\SMART Technologies\Notebook Software\SMART Notebook";

    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Example <question tags database> [install folder]");
            return 2;
        }
        string supportPath = args.Length > 1 ? Path.GetFullPath(args[1]) : AppDomain.CurrentDomain.BaseDirectory;

        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SMART Technologies\Response\Install Information"))
        {
            key.SetValue("SupportPath", supportPath);
        }
        Registry.CurrentUser.CreateSubKey(NOTEBOOK_KEY).Close();

        ResourceManager.Initialize("Notebook", NOTEBOOK_KEY);
        Application.EnableVisualStyles();

        DialogResult result = new TagDialog().ShowDialog(Path.GetFullPath(args[0]));
        Console.WriteLine(result);
        return 0;
    }
}
