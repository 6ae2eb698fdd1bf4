using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Nokia.ApplicationService.OmsiAdapter
{
    /// <summary>
    /// Common contract every adapter implements; most operations return MethodInfo and fill the
    /// passed-in objects with their results.
    /// </summary>
    public abstract class IOmsiAdapter
    {
        /// <summary>
        /// Loads a file
        /// </summary>
        /// <param name="path">the path of the ocmpliled dll</param>
        /// <param name="unImplementedMethods">collection of unimplemented methods</param>
        /// <returns>OMSI valid return codes: OMSI_OK, OMSI_MODULE_NOT_COMPATIBLE, OMSI_MODULE_LOAD_FAILED, OMSI_MODULE_NOT_SET.</returns>
        public abstract int Load(string path, Collection<string> unImplementedMethods);
        /// <summary>
        /// Called once the module is no longer needed.
        /// </summary>
        public abstract void ModuleShutdown();
        /// <summary>
        /// Returns an OMSI return code as an int.
        /// </summary>
        public abstract int LogOn(string userName, string password);
        /// <summary>
        /// Applies the given parameters to the named session.
        /// </summary>
        public abstract int SetSessionParameters(string sessionId, ISessionParametersPublic sessionParameters);

        /// <summary>
        /// Provides the product serial number information of the terminal.
        /// </summary>
        /// <param name="sessionId">current OMSI session ID</param>
        /// <param name="connectionId">connection identifier to the device</param>
        /// <returns>product serial number of the terminal</returns>
        public abstract string GetTerminalProductSerialNumber(string sessionId, string connectionId);
        /// <summary>
        /// Fills phoneModelInfo for the given product type; actionId ties progress and cancellation
        /// to this call.
        /// </summary>
        public abstract MethodInfo GetPhoneModelInformationExt(
             string sessionId, 
             string actionId, 
             string connectionId, 
             string productType, 
             IPhoneModelInformationExtPublic phoneModelInfo);

        /// <summary>
        /// Provides the extended Phone information
        /// </summary>
        /// <param name="sessionId">current OMSI session ID</param>
        /// <param name="connectionId">connection identifier to the device</param>
        /// <param name="phoneInfoExtPublic">follows the GetPhoneInfo method</param>
        /// <returns>OMSI valid return codes: OMSI_OK, OMSI_UNKNOWN_SESSION, OMSI_NETWRK_CONNECTION_ERROR, 
        /// OMSI_DL_DEVICE_DISCONNECTED, OMSI_DL_DEVICE_ERROR, OMSI_DL_DEVICE_NOT_SUPPORTED, OMSI_IL_DEVICE_DISCONNECTED,
        /// OMSI_IL_DEVICE_ERROR, OMSI_IL_CHECKSUM_ERROR, OMSI_IL_DESTINATION_UNKNOWN, OMSI_IL_DESTINATION_BUSY, 
        /// OMSI_IL_NO_INTERNAL_CONNECTION, OMSI_IL_DESTINATION_UNREACHABLE, OMSI_IL_TIMEOUT, OMSI_IL_PROTOCOL_ERROR, 
        /// OMSI_IL_INCOMPATIBLE_PROTOCOLS, OMSI_IL_UNKNOWN, OMSI_UNLOCK_UNSUPPORTED_MODE, OMSI_CODE_INCORRECT, OMSI_CODE_TIME_LOCKED, 
        /// OMSI_CODE_LIFE_TIME_LOCKED, OMSI_ALREADY_UNLOCKED, OMSI_BB5_COMMUNICATOR_ERROR, OMSI_COM_MEMORY_SPACE_ERROR, 
        /// OMSI_BB5_CALL_INTERRUPTED, OMSI_DEVICE_TIMEOUT, OMSI_RESOURCE_LOAD_FAILED, OMSI_DP_PROTOCOL_OPEN_FAILED, 
        /// OMSI_DP_DEVICE_IS_PREINITIALIZED, OMSI_DP_ALTERNATE_LAYOUT_IGNORED, OMSI_IL_PROTOCOL_NOT_SUPPORTED_CANCEL.
        /// </returns>
        public abstract MethodInfo GetExtendedPhoneInfo(
            string sessionId,
            string connectionId,
            IPhoneInfoExtPublic phoneInfoExtPublic);

        /// <summary>
        /// Only queues the file; WriteQueuedSettingsFilesToPhoneAsync writes it to the phone.
        /// </summary>
        public abstract MethodInfo QueueSettingsFile(string sessionId, string connectionId, ISettingsFilePublic settingsFile);
        /// <summary>
        /// Writes every file queued with QueueSettingsFile; actionId ties progress and cancellation
        /// to this call.
        /// </summary>
        public abstract MethodInfo WriteQueuedSettingsFilesToPhoneAsync(string sessionId, string actionId, string connectionId);

        /// <summary>
        /// This method will save the settings queried from the mobile phone. A default file should
        /// be generated containing all the settings supported for the mobile phone.
        /// </summary>
        /// <param name="sessionId">current OMSI session ID</param>
        /// <param name="connectionId">connection identifier to the device</param>
        /// <param name="settingsFile">the location of the default settings used for comparison, see the outParam, @sa
        /// getSupportedSettings</param>
        /// <param name="settings">the save location for the settings group</param>
        /// <returns>OMSI valid return codes: OMSI_OK, OMSI_UNABLE_TO_WRITE_FILE, OMSI_INVALID_REQUEST</returns>
        public abstract MethodInfo SaveSettingsToFile(string sessionId, string connectionId, ISettingsFilePublic settingsFile, string settings);
        /// <summary>
        /// This method will load a settings file generated from getSupportedSettings or the ones cached.
        /// A default settings file should be used to defines what settings are saved.
        /// </summary>
        /// <param name="sessionId">current OMSI session ID</param>
        /// <param name="connectionId">connection identifier to the device</param>
        /// <param name="settingsFile">the location of the default settings used for comparison, see the outParam, @sa
        /// getSupportedSettings.</param>
        /// <param name="settings">the returned settings group</param>
        /// <returns>OMSI valid return codes: OMSI_OK, OMSI_UNABLE_TO_READ_FILE.</returns>
        public abstract MethodInfo LoadSettingsFromFile(
            string sessionId, 
            string connectionId, 
            ISettingsFilePublic settingsFile,
            SettingsData settings);
        /// <summary>
        /// Both filter values are passed as ints rather than enums or bools.
        /// </summary>
        public abstract MethodInfo SetFirmwareVersionFilter(
            string sessionId,
            int firmwareVersionFilter,
            int downgradeEnabled);

        /// <summary>
        /// This method is used to compare device SW and recovery ROF ROM version information.
        /// </summary>
        /// <param name="version1">version information string pair</param>
        /// <param name="version2">version information string pair</param>
        /// <returns>OMSI valid return codes(enum): return value is an enum with this values: less, equal, greater.</returns>
        public abstract int CompareVersions(string version1, string version2);
        /// <summary>
        /// Test definitions for the model come back in testDefinitions.
        /// </summary>
        public abstract MethodInfo GetPhoneTestDefinitions(
            string sessionId,
            string actionId,
            string connectionId,
            string modelName,
            IBinaryPublic testDefinitions);
        /// <summary>
        /// testSet holds the tests to run and fullResult receives their full result.
        /// </summary>
        public abstract MethodInfo PhoneManualTest(
            string sessionId,
            string actionId,
            string connectionId,
            IBinaryPublic testSet,
            IBinaryPublic fullResult);
        /// <summary>
        /// Sets the web service address the module uses.
        /// </summary>
        public abstract void SetModuleWSUrl(Uri moduleWSUrl);
        /// <summary>
        /// Fills connectionList with every known device connection.
        /// </summary>
        public abstract MethodInfo GetAllConnections(
            string actionId,
            IDeviceConnectionListPublic connectionList);
        /// <summary>
        /// updateInformationPublic is filled only when includeUpdateInformation is true.
        /// </summary>
        public abstract MethodInfo GetPhoneInfo(
            string actionId, 
            string connectionId,
            bool includeUpdateInformation,
            IPhoneInfoPublic phoneInfoPublic,
            IUpdateInformationPublic updateInformationPublic);
        /// <summary>
        /// Fills phoneModelInformationList with every supported model.
        /// </summary>
        public abstract MethodInfo GetAllPhoneModels(
             string actionId, 
             IPhoneModelInformationListPublic phoneModelInformationList);
        /// <summary>
        /// Fills usageInfo for the identified phone.
        /// </summary>
        public abstract MethodInfo GetUsageInfo(
            string actionId,
            string connectionId,
            IPhoneIdentifierPublic phoneId,
            UsageInfo usageInfo);
        /// <summary>
        /// Fills updateInfo with recovery update data for modelName.
        /// </summary>
        public abstract MethodInfo GetRecoveryUpdateInformation(
            string actionId,
            string connectionId,
            string modelName,
            IUpdateInformationPublic updateInfo);
        /// <summary>
        /// The outcome is stored in selfTestResult through SetResult.
        /// </summary>
        public abstract MethodInfo PhoneSelfTest(
             string actionId,
             string connectionId,
             SelfTestResult selfTestResult);
        /// <summary>
        /// partialBackupOptions applies when fullBackup is false; settings that could not be backed
        /// up are added to failedSettings and the new backup is reported in backupId.
        /// </summary>
        public abstract MethodInfo BackupUserData(
            string actionId,
            string connectionId,
            IPhoneIdentifierPublic phoneId,
            bool fullBackup,
            Collection<string> partialBackupOptions,
            Collection<string> failedSettings,
            BackupInfo backupId);
        /// <summary>
        /// Settings that could not be restored are added to failedSettings.
        /// </summary>
        public abstract MethodInfo RestoreUserData(
            string actionId,
            string connectionId,
            IPhoneIdentifierPublic phoneId,
            string backupId,
            int keepBackup,
            Collection<string> failedSettings);
        /// <summary>
        /// backupId names the backup to use with this update.
        /// </summary>
        public abstract MethodInfo UpdatePhone(
            string actionId,
            string connectionId,
            IPhoneIdentifierPublic phoneId,
            bool ignorePhone,
            string modelName,
            int updateFirmware,
            bool refurbish,
            string firmwareVersionId,
            string backupId);

        /// <summary>
        /// Used when some settings changes are done, and you want to see what
        /// settings you can expect, or a default set of settings to be returned
        /// </summary>
        /// <param name="actionId">the action Id used for progress and cancellation</param>
        /// <param name="connectionId">the connection Id</param>
        /// <param name="phoneId">phonemodelId ptr</param>
        /// <param name="includeDefaultSettings">If TRUE, the default values for the settings are added to the binary. 
        /// This slows down XML and binary creation when the binary contains many settings.
        /// If false the function does not load or compare default config files as these files are not used later for reading.
        /// The default config file locations are cached on first request by OMSI,
        /// even when the results are returned only to the %IBINARYPUBLIC settings definition buffer. OMSI returns an
        /// error if any other pre-requisites are missing or fail to load.</param>
        /// <param name="settingsDefinition">XML description of the known settings</param>
        /// <param name="defaultSettings">If second parameter includeDefaultSettings is TRUE the buffer returns XML 
        /// encoding the default, base line setting values, SettingValueType fields are
        /// missing and "reset required" information is not included.
        /// If the parameter is NULL the buffer only adds the factory default file path under the
        /// element <PhonesWithDefaults Url="$filepath"> </PhonesWithDefaults>.</param>
        /// <returns>OMSI valid return codes: OMSI_OK, OMSI_ACTION_STARTED, OMSI_ACTION_SOURCE_NEEDED, OMSI_INVALID_REQUEST, OMSI_MODULE_ERROR,
        /// OMSI_NO_PERMISSION, OMSI_SERVICE_SOFTWARE_ERROR, OMSI_NETWRK_CONNECTION_ERROR, OMSI_PROTOCOL_OPEN_FAILED, OMSI_UNIT_NOT_FOUND,
        /// OMSI_ACCESS_DENIED, OMSI_AUTHENTICATION_FAILED, OMSI_ACTION_DOES_NOT_EXIST, OMSI_APPLET_NOT_RUNNING, OMSI_UNKNOWN_SESSION, OMSI_DL_DEVICE_DISCONNECTED,
        /// OMSI_DL_DEVICE_ERROR, OMSI_DL_DEVICE_NOT_SUPPORTED, OMSI_IL_DEVICE_DISCONNECTED, OMSI_IL_DEVICE_ERROR, OMSI_IL_CHECKSUM_ERROR, OMSI_IL_DESTINATION_UNKNOWN,
        /// OMSI_IL_DESTINATION_BUSY, OMSI_IL_NO_INTERNAL_CONNECTION, OMSI_IL_DESTINATION_UNREACHABLE, OMSI_IL_TIMEOUT, OMSI_IL_PROTOCOL_ERROR, OMSI_IL_INCOMPATIBLE_PROTOCOLS,
        /// OMSI_IL_UNKNOWN, OMSI_ALREADY_UNLOCKED, OMSI_BB5_COMMUNICATOR_ERROR, OMSI_COM_MEMORY_SPACE_ERROR, OMSI_BB5_CALL_INTERRUPTED, OMSI_BB5_CALL_INTERRUPTED, 
        /// OMSI_SETTINGS_PRE_CONDITION_FAILED, OMSI_FILE_NOT_FOUND, OMSI_XML_ERROR, OMSI_PM_ERROR, OMSI_PM_ALT_LANGUAGE, OMSI_PM_TMR_GUARD_IS_UP, OMSI_PM_DEBUGGING_NOT_ENABLED,
        /// OMSI_PM_MODEL_SPEC_ERROR, OMSI_PM_SIMLOCK_ERROR, OMSI_PM_MODE_ERROR, OMSI_PM_WATCHDOG_ERROR, OMSI_PM_NOT_READY, OMSI_PM_MODE_NOT_SUPPORTED,
        /// OMSI_PM_INTERNAL_CONNECTION_ERROR, OMSI_PM_ACTION_OUTSTANDING, OMSI_PM_TOO_MANY_ACTIONS, OMSI_PM_SIGNATURE_CHECK_ERROR, OMSI_PM_UNKOWN_CONTROL_METHOD, 
        /// OMSI_PM_CERTIFICATES_NOT_VALID, OMSI_PM_RPOW_IS_UP, OMSI_PM_NORMAL_POWER_REQUIRED, OMSI_PM_PHONEOFF, OMSI_PM_FLASH_MEMORY_IS_FULL, OMSI_PM_OUT_OF_MEMORY_SPACE,
        /// OMSI_PM_ACCESSORY_NOT_ALLOWED, OMSI_PM_ACCESSORY_NOT_FOUND, OMSI_CM_FULL_MEMORY, OMSI_CM_ACCESSORY_NOT_FOUND, OMSI_CM_ACCESSORY_NOT_SUPPORTED,
        /// OMSI_CM_BATTERY_TOO_LOW, OMSI_LPDS_INPUT_FORMAT_ERROR, OMSI_LPDS_INCOMPATIBLE_VERSION, OMSI_LPDS_COMPRESS_ERROR, OMSI_LPDS_DECOMPRESS_ERROR, OMSI_LPDS_INCOMPATIBLE_COMP_LEVEL,
        /// OMSI_LPDS_ERASE_ERROR, OMSI_LPDS_WRITE_ERROR, OMSI_LPDS_WRONG_HASH, OMSI_LPDS_MODEL_ID_MISMATCH, OMSI_LPDS_INPUT_EXCEED_BUFFER, OMSI_LPDS_OUTPUT_EXCEED_BUFFER,
        /// OMSI_NAND_WRITE_ERROR, OMSI_NAND_VERIFY_ERROR, OMSI_NOT_READY, OMSI_FAILED_IMEI_COMPARISON, OMSI_UNIT_NO_CERTIFICATES, OMSI_IMAGE_CORRUPTED, OMSI_UNABLE_TO_READ_FILE, OMSI_UNABLE_TO_WRITE_FILE,
        /// OMSI_RESOURCE_LOAD_FAILED
        /// </returns>
        public abstract MethodInfo GetSupportedSettings(
            string actionId,
            string connectionId,
            IPhoneIdentifierPublic phoneId,
            bool includeDefaultSettings,
            IBinaryPublic settingsDefinition,
            IBinaryPublic defaultSettings);

        /// <summary>
        /// Used to get the settings from the phone
        /// </summary>
        /// <param name="actionId">the action Id used for progress and cancellation</param>
        /// <param name="connectionId">the connection Id</param>
        /// <param name="phoneId">phonemodelId ptr</param>
        /// <param name="settingsCategories">values from the settings definition for the settings categories to fetch</param>
        /// <param name="settingValues">XML description of the current values of the settings, this buffer contains some 
        /// settings added by the device protocol by default and some settings sent by the client, for a complete set use the getSupportedSettings.</param>
        /// <returns>OMSI valid return codes: OMSI_OK, OMSI_ACTION_STARTED, OMSI_ACTION_SOURCE_NEEDED, OMSI_INVALID_REQUEST,
        /// OMSI_MODULE_ERROR, OMSI_NO_PERMISSION, OMSI_SERVICE_SOFTWARE_ERROR, OMSI_NETWRK_CONNECTION_ERROR, OMSI_PROTOCOL_OPEN_FAILED,
        /// OMSI_UNIT_NOT_FOUND, OMSI_ACCESS_DENIED, OMSI_AUTHENTICATION_FAILED, OMSI_ACTION_DOES_NOT_EXIST, OMSI_APPLET_NOT_RUNNING, 
        /// OMSI_UNKNOWN_SESSION, OMSI_DL_DEVICE_DISCONNECTED, OMSI_DL_DEVICE_ERROR, OMSI_DL_DEVICE_NOT_SUPPORTED, OMSI_IL_DEVICE_DISCONNECTED,
        /// OMSI_IL_DEVICE_ERROR, OMSI_IL_CHECKSUM_ERROR, OMSI_IL_DESTINATION_UNKNOWN, OMSI_IL_DESTINATION_BUSY, OMSI_IL_NO_INTERNAL_CONNECTION, 
        /// OMSI_IL_DESTINATION_UNREACHABLE, OMSI_IL_TIMEOUT, OMSI_IL_PROTOCOL_ERROR, OMSI_IL_INCOMPATIBLE_PROTOCOLS, OMSI_IL_UNKNOWN, OMSI_ALREADY_UNLOCKED,
        /// OMSI_BB5_COMMUNICATOR_ERROR, OMSI_COM_MEMORY_SPACE_ERROR, OMSI_BB5_CALL_INTERRUPTED, OMSI_SETTINGS_PRE_CONDITION_FAILED, OMSI_FILE_NOT_FOUND, 
        /// OMSI_XML_ERROR, OMSI_PM_ERROR, OMSI_PM_ALT_LANGUAGE, OMSI_PM_TMR_GUARD_IS_UP, OMSI_PM_DEBUGGING_NOT_ENABLED, OMSI_PM_MODEL_SPEC_ERROR, OMSI_PM_SIMLOCK_ERROR, 
        /// OMSI_PM_MODE_ERROR, OMSI_PM_WATCHDOG_ERROR, OMSI_PM_NOT_READY, OMSI_PM_MODE_NOT_SUPPORTED, OMSI_PM_INTERNAL_CONNECTION_ERROR, OMSI_PM_ACTION_OUTSTANDING,
        /// OMSI_PM_TOO_MANY_ACTIONS, OMSI_PM_SIGNATURE_CHECK_ERROR, OMSI_PM_UNKOWN_CONTROL_METHOD, OMSI_PM_CERTIFICATES_NOT_VALID, OMSI_PM_RPOW_IS_UP, OMSI_PM_NORMAL_POWER_REQUIRED,
        /// OMSI_PM_PHONEOFF, OMSI_PM_FLASH_MEMORY_IS_FULL, OMSI_PM_OUT_OF_MEMORY_SPACE, OMSI_PM_ACCESSORY_NOT_ALLOWED, OMSI_PM_ACCESSORY_NOT_FOUND, OMSI_CM_FULL_MEMORY,
        /// OMSI_CM_ACCESSORY_NOT_FOUND, OMSI_CM_ACCESSORY_NOT_SUPPORTED, OMSI_CM_BATTERY_TOO_LOW, OMSI_LPDS_INPUT_FORMAT_ERROR, OMSI_LPDS_INCOMPATIBLE_VERSION, OMSI_LPDS_COMPRESS_ERROR,
        /// OMSI_LPDS_DECOMPRESS_ERROR, OMSI_LPDS_INCOMPATIBLE_COMP_LEVEL, OMSI_LPDS_ERASE_ERROR, OMSI_LPDS_WRITE_ERROR, OMSI_LPDS_WRONG_HASH, OMSI_LPDS_MODEL_ID_MISMATCH,
        /// OMSI_LPDS_INPUT_EXCEED_BUFFER, OMSI_LPDS_OUTPUT_EXCEED_BUFFER, OMSI_NAND_WRITE_ERROR, OMSI_NAND_VERIFY_ERROR, OMSI_NOT_READY, OMSI_FAILED_IMEI_COMPARISON, 
        /// OMSI_UNIT_NO_CERTIFICATES, OMSI_IMAGE_CORRUPTED, OMSI_UNABLE_TO_READ_FILE, OMSI_UNABLE_TO_WRITE_FILE, OMSI_RESOURCE_LOAD_FAILED.
        /// </returns>
        public abstract MethodInfo GetSettings(
            string actionId,
            string connectionId,
            IPhoneIdentifierPublic phoneId,
            Collection<string> settingsCategories,
            IBinaryPublic settingsValues);

        /// <summary>
        /// Used to set the settings on the phone
        /// </summary>
        /// <param name="actionId">the action Id used for progress and cancellation</param>
        /// <param name="connectionId">the connection Id</param>
        /// <param name="phoneId">phonemodelId ptr</param>
        /// <param name="settings">feature switches defined in XML format</param>
        /// <returns>OMSI valid return codes: OMSI_OK, OMSI_ACTION_STARTED, OMSI_ACTION_SOURCE_NEEDED, OMSI_INVALID_REQUEST, OMSI_MODULE_ERROR,
        /// OMSI_NO_PERMISSION, OMSI_SERVICE_SOFTWARE_ERROR, OMSI_NETWRK_CONNECTION_ERROR, OMSI_PROTOCOL_OPEN_FAILED, OMSI_UNIT_NOT_FOUND, 
        /// OMSI_ACCESS_DENIED, OMSI_AUTHENTICATION_FAILED, OMSI_UNKNOWN_SESSION, OMSI_DL_DEVICE_DISCONNECTED, OMSI_DL_DEVICE_ERROR, 
        /// OMSI_DL_DEVICE_NOT_SUPPORTED, OMSI_IL_DEVICE_DISCONNECTED, OMSI_IL_DEVICE_ERROR, OMSI_IL_CHECKSUM_ERROR, OMSI_IL_DESTINATION_UNKNOWN,
        /// OMSI_IL_DESTINATION_BUSY, OMSI_IL_NO_INTERNAL_CONNECTION, OMSI_IL_DESTINATION_UNREACHABLE, OMSI_IL_TIMEOUT, OMSI_IL_PROTOCOL_ERROR,
        /// OMSI_IL_INCOMPATIBLE_PROTOCOLS, OMSI_IL_UNKNOWN, OMSI_BB5_COMMUNICATOR_ERROR, OMSI_COM_MEMORY_SPACE_ERROR, OMSI_BB5_CALL_INTERRUPTED,
        /// OMSI_FILE_NOT_FOUND, OMSI_XML_ERROR, OMSI_PM_ERROR, OMSI_PM_ALT_LANGUAGE, OMSI_PM_TMR_GUARD_IS_UP, OMSI_PM_DEBUGGING_NOT_ENABLED,
        /// OMSI_PM_MODEL_SPEC_ERROR, OMSI_PM_SIMLOCK_ERROR, OMSI_PM_MODE_ERROR, OMSI_PM_WATCHDOG_ERROR, OMSI_PM_NOT_READY,
        /// OMSI_PM_MODE_NOT_SUPPORTED, OMSI_PM_INTERNAL_CONNECTION_ERROR, OMSI_PM_ACTION_OUTSTANDING, OMSI_PM_TOO_MANY_ACTIONS,
        /// OMSI_PM_SIGNATURE_CHECK_ERROR, OMSI_PM_UNKOWN_CONTROL_METHOD, OMSI_PM_CERTIFICATES_NOT_VALID, OMSI_PM_RPOW_IS_UP,
        /// OMSI_PM_NORMAL_POWER_REQUIRED, OMSI_PM_PHONEOFF, OMSI_CM_FULL_MEMORY, OMSI_CM_ACCESSORY_NOT_FOUND, OMSI_CM_ACCESSORY_NOT_SUPPORTED,
        /// OMSI_CM_BATTERY_TOO_LOW, OMSI_LPDS_INPUT_FORMAT_ERROR, OMSI_LPDS_INCOMPATIBLE_VERSION, OMSI_LPDS_COMPRESS_ERROR, OMSI_LPDS_DECOMPRESS_ERROR,
        /// OMSI_LPDS_INCOMPATIBLE_COMP_LEVEL, OMSI_LPDS_ERASE_ERROR, OMSI_LPDS_WRITE_ERROR, OMSI_LPDS_WRONG_HASH, OMSI_LPDS_MODEL_ID_MISMATCH,
        /// OMSI_LPDS_INPUT_EXCEED_BUFFER, OMSI_LPDS_OUTPUT_EXCEED_BUFFER, OMSI_NAND_WRITE_ERROR, OMSI_NAND_VERIFY_ERROR, OMSI_NOT_READY, OMSI_FAILED_IMEI_COMPARISON,
        /// OMSI_UNIT_NO_CERTIFICATES, OMSI_RESOURCE_LOAD_FAILED, OMSI_UNABLE_TO_READ_FILE, OMSI_XML_SCHEMA_VALIDATION_FAILED.
        /// </returns>
        public abstract MethodInfo SetSettings(string actionId, string connectionId, IPhoneIdentifierPublic phoneId, IBinaryPublic settings);
        /// <summary>
        /// The adapter subscribes to the listener, so it learns of phones that connect and
        /// disconnect.
        /// </summary>
        public abstract void SetOmsiConnectionAlertListener(OmsiConnectionAlertListener omsiConnectionAlertListener);
        /// <summary>
        /// Wires the listener to the manufacturer client; its events are flagged as manufacturer
        /// module events.
        /// </summary>
        public abstract void SetOmsiClientListener(OmsiClientListener omsiClientListener);
        /// <summary>
        /// Wires the listener to the external client; its events are not flagged as manufacturer
        /// module events.
        /// </summary>
        public abstract void SetOmsiClientListenerExt(OmsiClientListener omsiClientListener);
        /// <summary>
        /// isManufacturer picks the client that gets the answer and should match
        /// IsManufacturerModule from the interaction event.
        /// </summary>
        public abstract void SetUserInteractionChoice(int choiceId, bool isManufacturer);
    }
}
