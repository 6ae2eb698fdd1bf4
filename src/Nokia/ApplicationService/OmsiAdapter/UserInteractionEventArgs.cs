using System;
using System.Collections.ObjectModel;

namespace Nokia.ApplicationService.OmsiAdapter
{
    /// <summary>
    /// Event arguments for OnUserInteraction event
    /// </summary>
    public class UserInteractionEventArgs : EventArgs
    {
        /// <summary>
        /// The action identifier
        /// </summary>
        private string actionId;

        /// <summary>
        /// UserInteractionRequestDialogCode.
        /// </summary>
        private int dialogCode;

        /// <summary>
        /// Type of the query
        /// </summary>
        private int dialogType;

        /// <summary>
        /// Text for the title
        /// </summary>
        private string dialogTitle;

        /// <summary>
        /// Text for message box
        /// </summary>
        private string dialogMessage;

        /// <summary>
        /// Answer texts
        /// </summary>
        private Collection<string> texts;

        /// <summary>
        /// Set to OMSI_SYSTEM_CHOICE_SET_OK_CANCEL if messageText and texts do not contain any text. 
        /// Set to OMSI_SYSTEM_CHOICE_SET_YES_NO if messageText and texts do not contain any text.
        /// Otherwise set to OMSI_SYSTEM_CHOICE_SET_USER_DEFINED
        /// </summary>
        private int choiceSet;
        /// <summary>
        /// Tells the receiver which client raised the request, so the answer can be sent back to
        /// the same client.
        /// </summary>
        private bool isManufacturerModule;

        /// <summary>
        /// Every value is stored as given; none is checked or copied, so Texts is the caller's own
        /// collection.
        /// </summary>
        public UserInteractionEventArgs(
            string actionId,
            int dialogCode,
            int dialogType,
            string dialogTitle,
            string dialogMessage,
            Collection<string> texts,
            int choiceSet,
            bool isManufacturerModule)
        {
            this.actionId = actionId;
            this.dialogCode = dialogCode;
            this.dialogType = dialogType;
            this.dialogTitle = dialogTitle;
            this.dialogMessage = dialogMessage;
            // The collection is kept by reference, so changes the caller makes later show through
            // Texts.
            this.texts = texts;
            this.choiceSet = choiceSet;
            this.isManufacturerModule = isManufacturerModule;
        }

        /// <summary>
        /// Gets the action ID
        /// </summary>
        public string ActionId
        {
            get
            {
                return this.actionId;
            }
        }

        /// <summary>
        /// Gets the dialog code
        /// </summary>
        public int DialogCode
        {
            get
            {
                return this.dialogCode;
            }
        }

        /// <summary>
        /// Gets the dialog type
        /// </summary>
        public int DialogType
        {
            get
            {
                return this.dialogType;
            }
        }

        /// <summary>
        /// Gets the dialog title
        /// </summary>
        public string DialogTitle
        {
            get
            {
                return this.dialogTitle;
            }
        }

        /// <summary>
        /// Gets the message displayed in a user interaction request dialog
        /// </summary>
        public string DialogMessage
        {
            get
            {
                return this.dialogMessage;
            }
        }

        /// <summary>
        /// Gets the texts.
        /// </summary>
        public Collection<string> Texts
        {
            get
            {
                return this.texts;
            }
        }

        /// <summary>
        /// Gets the choice set
        /// </summary>
        public int ChoiceSet
        {
            get
            {
                return this.choiceSet;
            }
        }

        /// <summary>
        /// Gets a value indicating whether manufacturer module sent interaction request
        /// </summary>
        public bool IsManufacturerModule
        {
            get
            {
                return this.isManufacturerModule;
            }
            // Unlike the other properties this one can be changed after construction.
            set
            {
                this.isManufacturerModule = value;
            }
        }
    }
}
