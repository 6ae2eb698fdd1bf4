using System;
using System.Collections.ObjectModel;

namespace Nokia.ApplicationService.OmsiAdapter
{
    public unsafe partial class OmsiManufacturerAdapter : IOmsiAdapter, IDisposable
    {
        /// <summary>
        /// Sets a new OmsiConnectionAlertListener. Call this method to get events
        /// from connections.
        /// </summary>
        /// <param name="omsiConnectionAlertListener">omsiConnectionAlertListener</param>
        public override void SetOmsiConnectionAlertListener(OmsiConnectionAlertListener omsiConnectionAlertListener)
        {
            // The listener is handed to native code first, so alerts reach it, and the adapter
            // then subscribes to keep its connection list current.
            OmsiHelper.SetConnectionAlertListener(this.m_omsiConnectionAlert, omsiConnectionAlertListener);
            // Calling this twice with the same listener subscribes twice, so each alert updates
            // the list twice.
            omsiConnectionAlertListener.PhoneConnected += new
                    System.EventHandler<ConnectionEventArgs>(OnConnectionAlert);
        }

        /// <summary>
        /// Sets new OmsiClientListener for OmsiConnectionAlertListener. Call this method 
        /// to get client events.
        /// </summary>
        /// <param name="omsiClientListener">omsiClientListener</param>
        public override void SetOmsiClientListener(OmsiClientListener omsiClientListener)
        {
            // Set before handing over; the listener is a struct, so only the copy passed here
            // carries the flag.
            omsiClientListener.IsManufacturingModule = true;
            OmsiHelper.SetClientListener(this.m_omsiClient, omsiClientListener);
        }

        /// <summary>
        /// Sets new OmsiClientListener for the external OmsiConnectionAlertListener
        /// </summary>
        /// <param name="omsiClientListener">omsiClientListener</param>
        public override void SetOmsiClientListenerExt(OmsiClientListener omsiClientListener)
        {
            omsiClientListener.IsManufacturingModule = false;
            OmsiHelper.SetClientListener(this.m_omsiClientExt, omsiClientListener);
        }

        /// <summary>
        /// Set the choice the user has selected for the user interaction event.
        /// </summary>
        /// <param name="choiceId">OMSI_ID_OK, OMSI_ID_CANCEL,OMSI_ID_YES, OMSI_ID_NO, OMSI_ID_ANSWER_1, OMSI_ID_ANSWER_2, OMSI_ID_ANSWER_3, OMSI_ID_TIMEOUT</param>
        /// <param name="isManufacturer">if True, the module for the choice is Manufacturer, else Nokia Module</param>
        public override void SetUserInteractionChoice(int choiceId, bool isManufacturer)
        {
            if (isManufacturer)
            {
                // The choice is cast to uint with no range check; a negative value wraps to a
                // large number.
                OmsiHelper.SetUserInteractionResult(this.m_omsiClient, (uint)choiceId);
            }
            else
            {
                OmsiHelper.SetUserInteractionResult(this.m_omsiClientExt, (uint)choiceId);
            }
        }

        /// <summary>
        /// Handles connection alert event from OMSI.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnConnectionAlert(object sender, ConnectionEventArgs e)
        {
            // Every alert, connect or disconnect, goes to the shared connection list.
            this.m_deviceConnections.UpdateConnection(e.Connection);
        }

        /// <summary>
        /// Determines whether calling method is implemented or is not.
        /// </summary>
        /// <returns>true if calling method is not implemented, otherwise false.</returns>
        private bool IsMethodNotImplemented(System.Diagnostics.StackTrace stackTrace)
        {
            // Frame 0 is the method that built the stack trace, so callers must create it in their
            // own body for the name to match.
            return m_unImplementedMethods.Contains(stackTrace.GetFrame(0).GetMethod().Name);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should restrict yourself
        /// to unmanaged resources only. Because the managed objects on which you have
        /// own references may have already been finalized so do not restrictly referr them.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Clean up runs only on an explicit dispose; the finalizer path with false frees
            // nothing.
            if (disposing)
            {
                cleanUp();
            }
        }
        /// <summary>
        /// This method releases any resources held by the current object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is skipped once resources have been released here.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Manufacturer module interface pointer.
        /// </summary>
        private IOmsiManufacturer* m_omsiManufacturer;

        /// <summary>
        /// IOmsiManufacturerExt pointer. This is the external client interface.
        /// </summary>
        private IOmsiManufacturerExt* m_omsiManufacturerExt;

        /// <summary>
        /// OmsiConnectionAlert object pointer
        /// </summary>
        private OmsiConnectionAlert* m_omsiConnectionAlert;

        /// <summary>
        /// The module directory location
        /// </summary>
        private string dllPath;

        /// <summary>
        /// OmsiClient pointer.
        /// </summary>
        private OmsiClientImpl* m_omsiClient;

        /// <summary>
        /// External OmsiClient pointer.
        /// </summary>
        private OmsiClientImpl* m_omsiClientExt;

        /// <summary>
        /// Holds all methods which calls return code OMSI_METHOD_NOT_IMPLEMETED.
        /// </summary>
        private Collection<string> m_unImplementedMethods;

        /// <summary>
        /// Kept current by OnConnectionAlert.
        /// </summary>
        private IDeviceConnectionListPublic m_deviceConnections;
    }
}
