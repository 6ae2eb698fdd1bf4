using System;

namespace Nokia.ApplicationService.OmsiAdapter
{
    /// <summary>
    /// Event arguments for the OnProgress event, carrying the action, its progress and which module
    /// raised it.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private string actionId;

        /// <summary>
        /// Held by reference; the receiver sees the same progress object the sender passed in.
        /// </summary>
        private IProgressPublic progress;

        /// <summary>
        /// determines whether the module that sent this event is affiliated
        /// with a Module Manufacturer 
        /// </summary>
        private bool isManufacturerModule;

        /// <summary>
        /// Initializes a new instance of the ProgressEventArgs class
        /// </summary>
        /// <param name="actionId"> the action Id</param>
        /// <param name="progress">progress Publix Object</param>
        /// <param name="isManufacturerModule">flag to determine if event was caused in a manufacturer module</param>
        public ProgressEventArgs(string actionId, IProgressPublic progress, bool isManufacturerModule)
        {
            this.actionId = actionId;
            this.progress = progress;
            this.isManufacturerModule = isManufacturerModule;
        }

        public string ActionId
        {
            get
            {
                return this.actionId;
            }
        }

        public IProgressPublic Progress
        {
            get
            {
                return this.progress;
            }
        }

        /// <summary>
        /// Read only; fixed by the listener at the moment the event is raised.
        /// </summary>
        public bool IsManufacturerModule
        {
            get
            {
                return this.isManufacturerModule;
            }
        }
    }
}
