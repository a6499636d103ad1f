// Stand-in for the Windows Script Host COM class IWshRuntimeLibrary.WshShell, which is not on
// these machines. CreateShortcut gives a shortcut whose Save writes a small text file at the
// shortcut's path with its target, working folder and description.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    public class WshShortcut : IWshShortcut
    {
        public WshShortcut(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }
        public string Description { get; set; }
        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }

        // The interface's placeholders for the COM members not used here.
        void IWshShortcut._VtblGap1_2() { }
        void IWshShortcut._VtblGap2_5() { }
        void IWshShortcut._VtblGap3_2() { }
        void IWshShortcut._VtblGap4_1() { }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FullName));
            File.WriteAllLines(FullName, new[] { "Target = " + TargetPath, "Working Directory = " + WorkingDirectory, "Description = " + Description });
        }
    }
}
