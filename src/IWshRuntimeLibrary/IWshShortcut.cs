/*
 * Declares the shell's shortcut object interface for the updater, which creates desktop shortcuts
 * through it: a shortcut object is obtained, its description, target and working folder are set,
 * and Save writes the .lnk file. The number after each gap method's last underscore is the count
 * of vtable slots it skips, matching the members named in the comment above it: Arguments get and
 * set take 2, the Hotkey, IconLocation and RelativePath accessors take 5, WindowStyle takes 2 and
 * Load takes 1.
 */
namespace IWshRuntimeLibrary
{
    #region WshShell class interface
    /// <summary>
    /// With TypeIdentifier, this local interface counts as the COM shortcut interface through the
    /// GUID, so the GUID must stay as it is. Only the members used here are declared; the
    /// _VtblGap methods hold the vtable slots of the others, so each member keeps its COM slot.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport,
    global::System.Runtime.InteropServices.Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"),
    global::System.Runtime.InteropServices.TypeIdentifier,
    global::System.Reflection.DefaultMember("FullName")]
    public interface IWshShortcut
    {

        /// <summary>
        /// Read-only path of the shortcut file, exposed as the default member through the
        /// DefaultMember attribute on the interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(0)]
        string FullName { [global::System.Runtime.InteropServices.DispId(0)
        , global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get; }

        // Arguments (get, set)
        void _VtblGap1_2();

        /// <summary>
        /// Strings cross the COM boundary as BSTRs in both directions, which is why every getter
        /// and setter here carries its own MarshalAs.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1001)]
        string Description { [global::System.Runtime.InteropServices.DispId(1001)
        , global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.InteropServices.DispId(1001),
            global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In,
            global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        // Hotkey (get, set), IconLocation (get, set), RelativePath (set)
        void _VtblGap2_5();

        /// <summary>
        /// CreateShortcut sets this to the absolute path of the updated file the shortcut should
        /// start.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1005)]
        string TargetPath { [global::System.Runtime.InteropServices.DispId(1005)
        , global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.InteropServices.DispId(1005),
            global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In,
            global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        // WindowStyle (get, set)
        void _VtblGap3_2();

        /// <summary>
        /// Set to the target's folder so that the started program sees its own folder as the
        /// current directory.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1007)]
        string WorkingDirectory { [global::System.Runtime.InteropServices.DispId(1007)
        , global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.InteropServices.DispId(1007),
            global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In,
            global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        // Load
        void _VtblGap4_1();

        /// <summary>
        /// Setting the properties alone writes nothing to disk; the .lnk file appears only once
        /// Save runs.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(2001)]
        void Save();
    }
    #endregion
}
