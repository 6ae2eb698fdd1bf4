/*
 * Releases the adapter's two native client objects, internal then external, when Dispose(true)
 * runs cleanUp.
 */
using System;
using Nokia.ApplicationService.OmsiAdapter;

namespace Nokia.ApplicationService.OmsiAdapter
{
    public unsafe partial class OmsiManufacturerAdapter : IOmsiAdapter, IDisposable
    {
        /// <summary>
        /// This should be called at shut down.
        /// </summary>
        private void cleanUp()
        {
            OmsiClientImpl* internalClient = m_omsiClient;
            // The field is cleared before destroying, so a repeated cleanUp finds null and skips
            // the destroy call.
            m_omsiClient = null;
            if (internalClient != null)
            {
                OmsiHelper.DestroyOmsiClient(internalClient, 1u);
            }

            OmsiClientImpl* externalClient = m_omsiClientExt;
            // Same guard for the external client.
            m_omsiClientExt = null;
            if (externalClient != null)
            {
                OmsiHelper.DestroyOmsiClient(externalClient, 1u);
            }
        }
    }
}
