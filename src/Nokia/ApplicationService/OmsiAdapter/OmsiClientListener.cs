using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Nokia.ApplicationService.OmsiAdapter;

namespace Nokia.ApplicationService.OmsiAdapter
{
    /// <summary>
    /// Listens to client events like UserInteractionRequest and Progress.
    /// </summary>
    public struct OmsiClientListener
    {

        /// <summary>
        /// Keys and the handler list are created on first subscription, so an unsubscribed listener
        /// holds no list.
        /// </summary>
        private object userInteractionEventKey;
        private object progressEventKey;
        /// <summary>
        /// Because this is a struct, copies share this list only if it was created before the copy;
        /// a handler added to a copy made earlier is not seen by the original.
        /// </summary>
        private EventHandlerList listEventDelegates;

        /// <summary>
        /// determines whether the client that is using this class is affiliated with a manufacturer module
        /// </summary>
        private bool m_isManufacturerModule;

        /// <summary>
        /// When handling user interaction events both the sender and the receiver
        /// must know what the user interaction means. The UserInteractionEventArgs
        /// class is used to communicate the UserInteractionRequestDialogCode to the
        /// receiver. Based on this code the receiver knows what other information
        /// is filled in the UserInteractionEventArgs class. When UserInteractionRequestDialogCode
        /// is, for example, userMessageQuestion the question listed in UserInteractionEventArgs.dialogMessage
        /// must be answered with one of the options listed in UserInteractionEventArgs.texts.
        /// </summary>
        public event EventHandler<UserInteractionEventArgs> OnUserInteraction
        {
            add
            {
                // Created lazily; remove and raise both treat a null list as having no handlers.
                if (listEventDelegates == null)
                {
                    listEventDelegates =  new EventHandlerList();
                }

                if (userInteractionEventKey == null)
                {
                    userInteractionEventKey = new object();
                }

                // A handler added twice is called twice when the event is raised.
                listEventDelegates.AddHandler(userInteractionEventKey, value);
            }
            remove
            {
                // Removing before any add does nothing.
                if (listEventDelegates != null)
                {
                    listEventDelegates.RemoveHandler(userInteractionEventKey, value);
                }
            }
        }

        private void RaiseOnUserInteraction(object sender, UserInteractionEventArgs e)
        {
            // Looking up the delegate once and testing it for null keeps raising with no
            // subscribers a no-op.
            EventHandler<UserInteractionEventArgs> handler = null;
            if (listEventDelegates != null)
            {
                handler = (EventHandler<UserInteractionEventArgs>)listEventDelegates[userInteractionEventKey];
                if (handler != null)
                {
                    handler(sender, e);
                }
            }
        }

        /// <summary>
        /// Adds a method OnProgress method that will be called on progress event
        /// </summary>
        public event EventHandler<ProgressEventArgs> OnProgress
        {
            add
            {
                if (listEventDelegates == null)
                {
                    listEventDelegates = new EventHandlerList();
                }

                if (progressEventKey == null)
                {
                    progressEventKey = new object();
                }

                listEventDelegates.AddHandler(progressEventKey, value);
            }
            remove
            {
                if (listEventDelegates != null)
                {
                    listEventDelegates.RemoveHandler(progressEventKey, value);
                }
            }
        }
        
        private void RaiseOnProgress(object sender, ProgressEventArgs e)
        {
            EventHandler<ProgressEventArgs> handler = null;
            if (listEventDelegates != null)
            {
                // A null key means nothing was ever added, and the lookup then yields null, so no
                // handler runs.
                handler = (EventHandler<ProgressEventArgs>)listEventDelegates[progressEventKey];
                if (handler != null)
                {
                    handler(sender, e);
                }
            }
        }

        public void CallOnUserInteraction(object sender, String actionId, int dialogCode, int dialogType,
            String dialogTitle, String dialogMessage, Collection<string> texts, int choiceSet)
        {
            // The manufacturer flag is stamped from this listener, so the receiver can route its
            // answer to the matching client.
            RaiseOnUserInteraction(sender,
                new UserInteractionEventArgs(actionId, dialogCode, dialogType,
                    dialogTitle, dialogMessage, texts, choiceSet, this.m_isManufacturerModule));
        }

        public void CallOnProgress(object sender, string actionId, IProgressPublic progress)
        {
            RaiseOnProgress(sender, new ProgressEventArgs(actionId, progress, this.m_isManufacturerModule));
        }

        /// <summary>
        /// A flag to indicate whether this OmsiClientListener is used in a manufacturer module
        /// </summary>
        public bool IsManufacturingModule
        {
            set
            {
                this.m_isManufacturerModule = value;
            }
        }

        /// <summary>
        /// Number of listeners client has.
        /// </summary>
        private static int listenerCount = 0;
    }
}
