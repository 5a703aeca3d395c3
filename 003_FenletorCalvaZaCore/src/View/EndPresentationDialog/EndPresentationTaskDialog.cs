using System;

namespace Fenletor.CalvaZa.Core.View.EndPresentationDialog
{
    public class EndPresentationTaskDialog : IEndPresentationDialog
    {
        public event Event_ButtonClicked ButtonClicked;

        public void Show()
        {
            throw new NotImplementedException();
        }
    }
}
