/*
 * Contract for a text-entry dialog that hands the entered string to okAction.
 */
using System;

namespace FenroRa
{
    public interface IDialog
    {
        void ShowEntry(string title,string message,string textHold, Action<string> okAction);
    }
}
