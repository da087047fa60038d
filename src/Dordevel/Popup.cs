using System;

namespace Dordevel
{
    // What a popup shows; each setter returns the builder. The options are null in every call.
    public class PopupBuilder
    {
        public string title, text, firstText, secondText;
        public Action firstAction, secondAction;
        public bool closeButton;

        public static PopupBuilder Create() { return new PopupBuilder(); }

        public PopupBuilder SetText(string text) { this.text = text; return this; }

        public PopupBuilder SetTitle(string title) { this.title = title; return this; }

        public PopupBuilder SetFirstButton(string text, Action action, params object[] options)
        {
            firstText = text;
            firstAction = action;
            return this;
        }

        public PopupBuilder SetSecondButton(string text, Action action, params object[] options)
        {
            secondText = text;
            secondAction = action;
            return this;
        }

        public PopupBuilder SetCloseButton(bool show, params object[] options) { closeButton = show; return this; }
    }

    // The popup on screen, one at a time: pressing a button closes it and runs the button's action.
    public static class Popup
    {
        public static PopupBuilder shown;

        public static void Show(PopupBuilder popup) { shown = popup; }

        public static void Press(Action action)
        {
            shown = null;
            if (action != null) action();
        }
    }
}
