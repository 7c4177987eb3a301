/*
 * Static relays that let one part of the UI announce a form, a reset, an entity, a save or a
 * save-as to any listener without holding a reference to it. Senders call the Post methods, and
 * listeners attach to the static events. Those events keep listeners reachable until they detach.
 */
using System;
using System.Windows.Forms;

namespace Base.BaseSetting
{
    public class TransferForm
    {
        public static event PostFormDelegate postFormEvent;

        public static void PostEvent(Object sender, Object form)
        {
            // With no listener the event is null, so the call is skipped and the post has no
            // effect; every Post method here follows this pattern.
            if (postFormEvent != null)
            {
                postFormEvent(sender, form);
            }
        }
        public static event PostResetDelegate postResetEvent;

        public static void PostResetEvent(string tabPageName, string filePath)
        {
            if (postResetEvent != null)
            {
                postResetEvent(tabPageName, filePath);
            }
        }
    }

    public class TransferEntity
    {
        public static event PostEntityDelegate postEntityEvent;

        /// <summary>
        /// bNewOne is passed through unchanged, and its meaning is left to the listener.
        /// </summary>
        public static void PostEvent(Object sender, Object entity, bool bNewOne)
        {
            if (postEntityEvent != null)
            {
                postEntityEvent(sender, entity, bNewOne);
            }
        }

        public static event PostSaveDelegate postSaveEvent;

        public static void PostSaveEvent(string filePath)
        {
            if (postSaveEvent != null)
            {
                postSaveEvent(filePath);
            }
        }

        public static event PostSaveAsDelegate postSaveAsEvent;
        public static void PostSaveAsEvent(string sourceFilePath, string destFilePath)
        {
            if (postSaveAsEvent != null)
            {
                postSaveAsEvent(sourceFilePath, destFilePath);
            }
        }
    }
}
