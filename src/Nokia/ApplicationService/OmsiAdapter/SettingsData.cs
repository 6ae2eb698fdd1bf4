using System.Linq;

namespace Nokia.ApplicationService.OmsiAdapter
{
    /// <summary>
    /// The SettingsData class is used to load settings
    /// from a settings file. This strucutre will be updated
    /// to the cached settings file.
    /// 
    /// NOTE - This class is a work around for passing a string 
    /// between managed and unmanaged code.
    /// </summary>
    public class SettingsData
    {
        /// <summary>
        /// XML / JSON settings data
        /// </summary>
        private string data;

        /// <summary>
        /// Initialises a new instance of the SettingsData class
        /// </summary>
        public SettingsData()
        {
        }

        /// <summary>
        /// Gets and sets the XML / JSON settings data
        /// </summary>
        public string Data
        {
            // Null until a caller sets it; nothing here checks whether the text is XML or JSON.
            get
            {
                return this.data;
            }
            set
            {
                // Any string, including null or empty, is stored as given.
                this.data = value;
            }
        }
    }
}
