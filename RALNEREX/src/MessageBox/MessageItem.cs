/*
 * Holds one message box request: the message text, its caption, the buttons to show, which button
 * is the default, and a callback. Unless the full constructor is used, the buttons default to OK
 * and the default button to Button1.
 */
namespace MessageBox
{
    public class MessageItem
    {
        public string message = string.Empty;
        public string caption = string.Empty;
        public Buttons buttons = Buttons.OK;
        public DefaultButton defaultButton = DefaultButton.Button1;
        public Callback callback;

        public MessageItem() { }

        public MessageItem(Callback call, string content, string cap, Buttons btns, DefaultButton defaultBtn)
        {
            this.callback = call;
            this.message = content;
            this.caption = cap;
            this.buttons = btns;
            this.defaultButton = defaultBtn;
        }
    }
}
