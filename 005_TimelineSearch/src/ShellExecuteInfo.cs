/*
 * Sequential layout keeps the fields in the Win32 order that the native call reads. Size must hold
 * the structure's marshalled size, and Mask says which optional fields, such as Process, are
 * filled in or handed back.
 */
using System;
using System.Runtime.InteropServices;

namespace TimelineSearch
{
    /// <summary>
    /// The Win32 SHELLEXECUTEINFO structure that ShellExecuteEx takes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ShellExecuteInfo
    {
        public int Size;
        public uint Mask;
        public IntPtr Hwnd;
        public string Verb;
        public string File;
        public string Parameters;
        public string Directory;
        public uint Show;
        public IntPtr InstApp;
        public IntPtr IDList;
        public string Class;
        public IntPtr HkeyClass;
        public uint HotKey;
        public IntPtr Icon;
        public IntPtr Process;
    }
}
