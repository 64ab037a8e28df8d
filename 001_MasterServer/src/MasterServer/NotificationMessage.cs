/*
 * Holds a notification's body, icon and summary as settable text; ToString joins only summary and
 * body as "Summary: Body" and leaves the icon out.
 */
namespace MasterServer
{
    class NotificationMessage
    {
        public NotificationMessage()
        {
        }

        public string Body
        {
            get;
            set;
        }

        public string Icon
        {
            get;
            set;
        }

        public string Summary
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", Summary, Body);
        }
    }
}
