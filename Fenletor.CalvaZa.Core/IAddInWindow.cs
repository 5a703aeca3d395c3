using System;

namespace Fenletor.CalvaZa.Core
{
    /// <summary>
    /// A window the add-in shows beside PowerPoint: the capture preview or the prompter. The add-in
    /// holds them through this interface, so that the add-in loads where their UI framework does not.
    /// </summary>
    public interface IAddInWindow
    {
        event EventHandler Closed;
        void Show();
        void Hide();
        void Close();
    }
}
