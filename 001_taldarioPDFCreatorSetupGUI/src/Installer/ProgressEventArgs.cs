/*
 * Event data reporting progress as an immutable current step out of a total.
 */
using System;

namespace taldario.PDFCreator.Setup.GUI.Installer;

public class ProgressEventArgs : EventArgs
{
    public ProgressEventArgs(int current, int total)
    {
        Current = current;
        Total = total;
    }

    public int Current { get; }
    public int Total { get; }
}
