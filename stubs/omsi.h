/*
 * Stand-in header: the native interfaces between the OMSI adapter and a manufacturer module,
 * as the adapter's C# code lays them out (32-bit: every pointer and int is 4 bytes). Every
 * virtual method is thiscall on i386; slot order is the order the adapter's Module1 functions
 * stand in its files (see src/NativeObjects.cs). The adapter implements the interfaces whose
 * objects it hands to the module; the module implements IOmsiManufacturer,
 * IOmsiManufacturerExt and IProgress. Text is UTF-16 (char16_t, the adapter's C# char).
 */
#ifndef OMSI_H
#define OMSI_H

#include <stdint.h>

#if defined(__i386__)
#define OMSI_CALL __attribute__((thiscall))
#else
#define OMSI_CALL
#endif

typedef char16_t wchar;

/* The return codes; the adapter's ErrorCode enum has the same values. */
enum ErrorCode {
    OMSI_OK = 0,
    OMSI_MODULE_NOT_COMPATIBLE = 1,
    OMSI_MODULE_LOAD_FAILED = 2,
    OMSI_MODULE_NOT_SET = 3,
    OMSI_UNKNOWN_SESSION = 4,
    OMSI_NETWRK_CONNECTION_ERROR = 5,
    OMSI_DL_DEVICE_DISCONNECTED = 6,
    OMSI_DL_DEVICE_ERROR = 7,
    OMSI_DL_DEVICE_NOT_SUPPORTED = 8,
    OMSI_IL_DEVICE_DISCONNECTED = 9,
    OMSI_IL_DEVICE_ERROR = 10,
    OMSI_IL_CHECKSUM_ERROR = 11,
    OMSI_IL_DESTINATION_UNKNOWN = 12,
    OMSI_IL_DESTINATION_BUSY = 13,
    OMSI_IL_NO_INTERNAL_CONNECTION = 14,
    OMSI_IL_DESTINATION_UNREACHABLE = 15,
    OMSI_IL_TIMEOUT = 16,
    OMSI_IL_PROTOCOL_ERROR = 17,
    OMSI_IL_INCOMPATIBLE_PROTOCOLS = 18,
    OMSI_IL_UNKNOWN = 19,
    OMSI_UNLOCK_UNSUPPORTED_MODE = 20,
    OMSI_CODE_INCORRECT = 21,
    OMSI_CODE_TIME_LOCKED = 22,
    OMSI_CODE_LIFE_TIME_LOCKED = 23,
    OMSI_ALREADY_UNLOCKED = 24,
    OMSI_BB5_COMMUNICATOR_ERROR = 25,
    OMSI_COM_MEMORY_SPACE_ERROR = 26,
    OMSI_BB5_CALL_INTERRUPTED = 27,
    OMSI_DEVICE_TIMEOUT = 28,
    OMSI_RESOURCE_LOAD_FAILED = 29,
    OMSI_DP_PROTOCOL_OPEN_FAILED = 30,
    OMSI_DP_DEVICE_IS_PREINITIALIZED = 31,
    OMSI_DP_ALTERNATE_LAYOUT_IGNORED = 32,
    OMSI_IL_PROTOCOL_NOT_SUPPORTED_CANCEL = 33,
    OMSI_UNABLE_TO_WRITE_FILE = 34,
    OMSI_INVALID_REQUEST = 35,
    OMSI_UNABLE_TO_READ_FILE = 36,
    OMSI_ACTION_STARTED = 37,
    OMSI_ACTION_SOURCE_NEEDED = 38,
    OMSI_MODULE_ERROR = 39,
    OMSI_NO_PERMISSION = 40,
    OMSI_SERVICE_SOFTWARE_ERROR = 41,
    OMSI_PROTOCOL_OPEN_FAILED = 42,
    OMSI_UNIT_NOT_FOUND = 43,
    OMSI_ACCESS_DENIED = 44,
    OMSI_AUTHENTICATION_FAILED = 45,
    OMSI_ACTION_DOES_NOT_EXIST = 46,
    OMSI_APPLET_NOT_RUNNING = 47,
    OMSI_SETTINGS_PRE_CONDITION_FAILED = 48,
    OMSI_FILE_NOT_FOUND = 49,
    OMSI_XML_ERROR = 50,
    OMSI_PM_ERROR = 51,
    OMSI_PM_ALT_LANGUAGE = 52,
    OMSI_PM_TMR_GUARD_IS_UP = 53,
    OMSI_PM_DEBUGGING_NOT_ENABLED = 54,
    OMSI_PM_MODEL_SPEC_ERROR = 55,
    OMSI_PM_SIMLOCK_ERROR = 56,
    OMSI_PM_MODE_ERROR = 57,
    OMSI_PM_WATCHDOG_ERROR = 58,
    OMSI_PM_NOT_READY = 59,
    OMSI_PM_MODE_NOT_SUPPORTED = 60,
    OMSI_PM_INTERNAL_CONNECTION_ERROR = 61,
    OMSI_PM_ACTION_OUTSTANDING = 62,
    OMSI_PM_TOO_MANY_ACTIONS = 63,
    OMSI_PM_SIGNATURE_CHECK_ERROR = 64,
    OMSI_PM_UNKOWN_CONTROL_METHOD = 65,
    OMSI_PM_CERTIFICATES_NOT_VALID = 66,
    OMSI_PM_RPOW_IS_UP = 67,
    OMSI_PM_NORMAL_POWER_REQUIRED = 68,
    OMSI_PM_PHONEOFF = 69,
    OMSI_PM_FLASH_MEMORY_IS_FULL = 70,
    OMSI_PM_OUT_OF_MEMORY_SPACE = 71,
    OMSI_PM_ACCESSORY_NOT_ALLOWED = 72,
    OMSI_PM_ACCESSORY_NOT_FOUND = 73,
    OMSI_CM_FULL_MEMORY = 74,
    OMSI_CM_ACCESSORY_NOT_FOUND = 75,
    OMSI_CM_ACCESSORY_NOT_SUPPORTED = 76,
    OMSI_CM_BATTERY_TOO_LOW = 77,
    OMSI_LPDS_INPUT_FORMAT_ERROR = 78,
    OMSI_LPDS_INCOMPATIBLE_VERSION = 79,
    OMSI_LPDS_COMPRESS_ERROR = 80,
    OMSI_LPDS_DECOMPRESS_ERROR = 81,
    OMSI_LPDS_INCOMPATIBLE_COMP_LEVEL = 82,
    OMSI_LPDS_ERASE_ERROR = 83,
    OMSI_LPDS_WRITE_ERROR = 84,
    OMSI_LPDS_WRONG_HASH = 85,
    OMSI_LPDS_MODEL_ID_MISMATCH = 86,
    OMSI_LPDS_INPUT_EXCEED_BUFFER = 87,
    OMSI_LPDS_OUTPUT_EXCEED_BUFFER = 88,
    OMSI_NAND_WRITE_ERROR = 89,
    OMSI_NAND_VERIFY_ERROR = 90,
    OMSI_NOT_READY = 91,
    OMSI_FAILED_IMEI_COMPARISON = 92,
    OMSI_UNIT_NO_CERTIFICATES = 93,
    OMSI_IMAGE_CORRUPTED = 94,
    OMSI_XML_SCHEMA_VALIDATION_FAILED = 95,
    OMSI_METHOD_NOT_IMPLEMENTED = 96,
};

/* User interaction: choice ids (SetUserInteractionChoice) and choice sets. */
enum {
    OMSI_ID_OK = 1, OMSI_ID_CANCEL, OMSI_ID_YES, OMSI_ID_NO,
    OMSI_ID_ANSWER_1, OMSI_ID_ANSWER_2, OMSI_ID_ANSWER_3, OMSI_ID_TIMEOUT
};
enum {
    OMSI_SYSTEM_CHOICE_SET_OK_CANCEL = 1, OMSI_SYSTEM_CHOICE_SET_YES_NO, OMSI_SYSTEM_CHOICE_SET_USER_DEFINED
};

/* The C runtime stand-in's 28-byte std::wstring: data is malloc'ed and 0-terminated. */
struct wstring {
    wchar* data;
    uint32_t length;
    uint32_t capacity;
    uint8_t reserved[16];
};

/* ---- implemented by the adapter ---- */
struct IBinary {
    virtual const uint8_t* OMSI_CALL GetBinaryData() = 0;
    virtual uint32_t OMSI_CALL GetBinarySize() = 0;
    virtual void OMSI_CALL SetBinaryData(const uint8_t* data, uint32_t size) = 0;
};

struct IDeviceConnection {
    virtual const wchar* OMSI_CALL GetConnectionName() = 0;
    virtual int OMSI_CALL GetConnectionState() = 0;
    virtual const wchar* OMSI_CALL GetConnectionDescription() = 0;
    virtual void OMSI_CALL SetConnected(int connected) = 0;
    virtual void* OMSI_CALL Delete(uint32_t flags) = 0;
};

struct IDeviceConnectionList {
    virtual uint32_t OMSI_CALL GetDeviceConnectionCount() = 0;
    virtual IDeviceConnection* OMSI_CALL GetDeviceConnectionAt(uint32_t index) = 0;
    virtual IDeviceConnection* OMSI_CALL Add(const wchar* name, int connected, const wchar* description) = 0;
};

struct IFirmwareVersion {
    virtual const wchar* OMSI_CALL GetFirmwareVersionID() = 0;
    virtual const wchar* OMSI_CALL GetFirmwareVersionString() = 0;
    virtual const wchar* OMSI_CALL GetProductConfiguration() = 0;
    virtual const wchar* OMSI_CALL GetFirmwareDescription() = 0;
    virtual void OMSI_CALL SetFirmwareVersionID(const wchar* id) = 0;
    virtual void OMSI_CALL SetFirmwareVersionString(const wchar* version) = 0;
    virtual void OMSI_CALL SetProductConfiguration(const wchar* configuration) = 0;
    virtual void OMSI_CALL SetFirmwareDescription(const wchar* description) = 0;
    virtual void* OMSI_CALL Delete(uint32_t flags) = 0;
};

struct IFirmwareVersionList {
    virtual uint32_t OMSI_CALL GetFirmwareVersionCount() = 0;
    virtual IFirmwareVersion* OMSI_CALL GetFirmwareVersionAt(uint32_t index) = 0;
    virtual IFirmwareVersion* OMSI_CALL Add() = 0;
};

struct IFunctionSupport {
    virtual void OMSI_CALL SetUsageSupported(int value) = 0;
    virtual void OMSI_CALL SetBackupSupported(int value) = 0;
    virtual void OMSI_CALL SetPartialBackupSupported(int value) = 0;
    virtual void OMSI_CALL SetRecoverySupported(int value) = 0;
    virtual void OMSI_CALL SetSettingsSupported(int value) = 0;
    virtual void OMSI_CALL SetSelfTestSupported(int value) = 0;
    virtual int OMSI_CALL GetUsageSupported() = 0;
    virtual int OMSI_CALL GetBackupSupported() = 0;
    virtual int OMSI_CALL GetPartialBackupSupported() = 0;
    virtual int OMSI_CALL GetRecoverySupported() = 0;
    virtual int OMSI_CALL GetSettingsSupported() = 0;
    virtual int OMSI_CALL GetSelfTestSupported() = 0;
};

struct IPartialBackupOption {
    virtual const wchar* OMSI_CALL GetOptionId() = 0;
    virtual int OMSI_CALL GetOptionDefault() = 0;
    virtual const wchar* OMSI_CALL GetOptionDescription() = 0;
    virtual void OMSI_CALL SetOptionId(const wchar* id) = 0;
    virtual void OMSI_CALL SetOptionDefault(int isDefault) = 0;
    virtual void OMSI_CALL SetOptionDescription(const wchar* description) = 0;
    virtual void* OMSI_CALL Delete(uint32_t flags) = 0;
};

struct IPartialBackupOptionList {
    virtual uint32_t OMSI_CALL GetOptionListCount() = 0;
    virtual IPartialBackupOption* OMSI_CALL GetOptionListItem(uint32_t index) = 0;
    virtual IPartialBackupOption* OMSI_CALL Add() = 0;
};

struct IPhoneIdentifier {
    virtual const wchar* OMSI_CALL GetPhoneImei() = 0;
    virtual const wchar* OMSI_CALL GetPhoneEsn() = 0;
    virtual const wchar* OMSI_CALL GetPhoneMeid() = 0;
    virtual void OMSI_CALL SetPhoneImei(const wchar* imei) = 0;
    virtual void OMSI_CALL SetPhoneEsn(const wchar* esn) = 0;
    virtual void OMSI_CALL SetPhoneMeid(const wchar* meid) = 0;
    virtual IPhoneIdentifier* OMSI_CALL CopyPhoneIdentifier(IPhoneIdentifier* source) = 0; /* adapter objects only */
};

struct IPhoneInformation {
    virtual IPhoneIdentifier* OMSI_CALL GetPhoneIdentifier() = 0;
    virtual IPhoneIdentifier* OMSI_CALL GetPhoneIdentifierRef() = 0;
    virtual IFirmwareVersion* OMSI_CALL GetFirmwareVersion() = 0;
    virtual IFirmwareVersion* OMSI_CALL GetFirmwareVersionRef() = 0;
    virtual void OMSI_CALL SetHardwareId(const wchar* id) = 0;
    virtual const wchar* OMSI_CALL GetHardwareId() = 0;
    virtual void OMSI_CALL SetModelName(const wchar* name) = 0;
    virtual const wchar* OMSI_CALL GetModelName() = 0;
    virtual void OMSI_CALL SetSerialNumber(const wchar* serial) = 0;
    virtual const wchar* OMSI_CALL GetSerialNumber() = 0;
    virtual IPartialBackupOptionList* OMSI_CALL GetPartialBackupOptions() = 0;
    virtual IPartialBackupOptionList* OMSI_CALL GetPartialBackupOptionsRef() = 0;
    virtual IFunctionSupport* OMSI_CALL GetFunctionSupport() = 0;
    virtual IFunctionSupport* OMSI_CALL GetFunctionSupportRef() = 0;
    virtual IBinary* OMSI_CALL GetBinary() = 0;
};

struct IStringList {
    virtual uint32_t OMSI_CALL GetStringListCount() = 0;
    virtual const wchar* OMSI_CALL GetStringListAt(uint32_t index) = 0;
    virtual void OMSI_CALL Add(const wchar* text) = 0;
};

struct IOmsiString {
    virtual const wchar* OMSI_CALL GetClientString() = 0;
    virtual void OMSI_CALL SetClientString(const wchar* text) = 0;
    virtual IOmsiString* OMSI_CALL CopyClientString(IOmsiString* source) = 0; /* adapter objects only */
    virtual void* OMSI_CALL Delete(uint32_t flags) = 0;
};

struct IPhoneModelInformation {
    virtual const wchar* OMSI_CALL GetModelInfoName() = 0;
    virtual IStringList* OMSI_CALL GetModelStringList() = 0;       /* connection hardware */
    virtual IStringList* OMSI_CALL GetModelStringListRef() = 0;
    virtual IFunctionSupport* OMSI_CALL GetModelFunctionSupport() = 0;
    virtual IFunctionSupport* OMSI_CALL GetModelFunctionSupportRef() = 0;
    virtual IBinary* OMSI_CALL GetModelBinary() = 0;               /* model image */
    virtual void OMSI_CALL SetModelInfoName(const wchar* name) = 0;
    virtual void* OMSI_CALL Delete(uint32_t flags) = 0;
};

struct IPhoneModelInformationList {
    virtual uint32_t OMSI_CALL GetPhoneModelCount() = 0;
    virtual IPhoneModelInformation* OMSI_CALL GetPhoneModelAt(uint32_t index) = 0;
    virtual IPhoneModelInformation* OMSI_CALL Add() = 0;
};

struct IUpdateInformation {
    virtual IFirmwareVersionList* OMSI_CALL GetUpdateFirmwareList() = 0;
    virtual IFirmwareVersionList* OMSI_CALL GetUpdateFirmwareListRef() = 0;
    virtual void OMSI_CALL SetFirmwareId(const wchar* defaultFirmwareId) = 0;
    virtual void OMSI_CALL SetUpdateRecommended(uint32_t recommended) = 0;
    virtual void OMSI_CALL SetUpdateSupported(int highLevelUpdateSupported) = 0;
    virtual const wchar* OMSI_CALL GetFirmwareId() = 0;
    virtual uint32_t OMSI_CALL GetUpdateRecommended() = 0;
    virtual int OMSI_CALL GetUpdateSupported() = 0;
};

struct IProxySettings {
    virtual const wchar* OMSI_CALL GetProxyAddress() = 0;
    virtual const wchar* OMSI_CALL GetProxyPort() = 0;
    virtual const wchar* OMSI_CALL GetProxyUserName() = 0;
    virtual const wchar* OMSI_CALL GetProxyPassword() = 0;
    virtual const wchar* OMSI_CALL GetProxyAutoConfigScript() = 0;
    virtual IProxySettings* OMSI_CALL CopyProxySettings(IProxySettings* source) = 0; /* adapter objects only */
};

struct ISessionParameters {
    virtual const wchar* OMSI_CALL GetSessionLanguage() = 0;
    virtual const wchar* OMSI_CALL GetSessionCountry() = 0;
    virtual int OMSI_CALL GetSessionOfflineMode() = 0;
    virtual IProxySettings* OMSI_CALL GetSessionProxySettings() = 0;
    virtual const wchar* OMSI_CALL GetSessionClientWsUrl() = 0;
    virtual const wchar* OMSI_CALL GetSessionUserName() = 0;
    virtual ISessionParameters* OMSI_CALL CopySessionParameters(ISessionParameters* source) = 0; /* adapter objects only */
};

struct ISettingsFile {
    virtual void* OMSI_CALL Delete(uint32_t flags) = 0;
    virtual const wchar* OMSI_CALL GetSettingsType() = 0;
    virtual const wchar* OMSI_CALL GetSettingsFilePath() = 0;
    virtual void OMSI_CALL SetSettingsType(const wchar* type) = 0;
    virtual void OMSI_CALL SetSettingsFilePath(const wchar* path) = 0;
};

/* ---- implemented by the module, read by the adapter at these offsets ---- */
struct IProgress {
    virtual uint32_t OMSI_CALL GetProgressPercent() = 0;
    virtual const wchar* OMSI_CALL GetProgressMessage() = 0;
    virtual int OMSI_CALL GetProgressStep() = 0;
    virtual int OMSI_CALL GetProgressTotal() = 0;
};
/* The layout the adapter reads: percent at 4, message at 8, step at 36, total at 40. */
struct CProgress : IProgress {
    uint32_t percent;
    wstring message;
    int step;
    int total;
};

/* ---- implemented by the adapter: the callbacks ---- */
struct IOmsiClient {
    virtual void OMSI_CALL SetClientWsUrl(const wchar* url) = 0;
    virtual void OMSI_CALL ReportClientAction(const wchar* actionId, int code, const wchar* description) = 0;
    virtual void OMSI_CALL Progress(const wchar* actionId, IProgress* progress) = 0;
    /* Blocks until the user's choice is set; returns the OMSI_ID_* choice. */
    virtual int OMSI_CALL UserInteraction(const wchar* actionId, int dialogCode, int dialogType, const wchar* title,
                                          const wchar* message, const wchar* const* texts, int textCount, int choiceSet) = 0;
};

struct IOmsiConnectionAlert {
    virtual void OMSI_CALL PhoneConnected(const wchar* connectionId, int isConnected, const wchar* description) = 0;
};

/* ---- implemented by the module ---- */
struct IOmsiManufacturer {
    virtual void OMSI_CALL GetUnimplementedMethods(IStringList* methodNames) = 0;
    virtual void OMSI_CALL SetOmsiClient(IOmsiClient* client) = 0;
    virtual void OMSI_CALL SetConnectionAlert(IOmsiConnectionAlert* alert) = 0;
    virtual void OMSI_CALL ModuleShutdown() = 0;
    virtual int OMSI_CALL LogOn(const wchar* userName, const wchar* password) = 0;
    virtual void OMSI_CALL SetModuleWSUrl(const wchar* url) = 0;
    virtual int OMSI_CALL GetAllConnections(const wchar* actionId, IDeviceConnectionList* connections) = 0;
    virtual int OMSI_CALL GetPhoneInfo(const wchar* actionId, const wchar* connectionId, int includeUpdateInformation,
                                       IPhoneInformation* phoneInfo, IUpdateInformation* updateInformation) = 0;
    virtual int OMSI_CALL GetAllPhoneModels(const wchar* actionId, IPhoneModelInformationList* models) = 0;
    virtual int OMSI_CALL GetUsageInfo(const wchar* actionId, const wchar* connectionId, IPhoneIdentifier* phoneId,
                                       int* talkTime, int* operationTime) = 0;
    virtual int OMSI_CALL GetRecoveryUpdateInformation(const wchar* actionId, const wchar* connectionId,
                                                       const wchar* modelName, IUpdateInformation* updateInformation) = 0;
    virtual int OMSI_CALL PhoneSelfTest(const wchar* actionId, const wchar* connectionId, int* testResult, IBinary* fullResult) = 0;
    virtual int OMSI_CALL BackupUserData(const wchar* actionId, const wchar* connectionId, IPhoneIdentifier* phoneId,
                                         int fullBackup, IStringList* partialBackupOptions, IStringList* failedSettings,
                                         IOmsiString* backupId) = 0;
    virtual int OMSI_CALL RestoreUserData(const wchar* actionId, const wchar* connectionId, IPhoneIdentifier* phoneId,
                                          const wchar* backupId, int keepBackup, IStringList* failedSettings) = 0;
    virtual int OMSI_CALL UpdatePhone(const wchar* actionId, const wchar* connectionId, IPhoneIdentifier* phoneId,
                                      int ignorePhone, const wchar* modelName, int updateFirmware, int refurbish,
                                      const wchar* firmwareVersionId, const wchar* backupId) = 0;
    virtual int OMSI_CALL GetSupportedSettings(const wchar* actionId, const wchar* connectionId, IPhoneIdentifier* phoneId,
                                               int includeDefaultSettings, IBinary* settingsDefinition, IBinary* defaultSettings) = 0;
    virtual int OMSI_CALL GetSettings(const wchar* actionId, const wchar* connectionId, IPhoneIdentifier* phoneId,
                                      IStringList* settingsCategories, IBinary* settingsValues) = 0;
    virtual int OMSI_CALL SetSettings(const wchar* actionId, const wchar* connectionId, IPhoneIdentifier* phoneId,
                                      IBinary* settings) = 0;
};

struct IOmsiManufacturerExt {
    virtual void OMSI_CALL GetUnimplementedMethods(IStringList* methodNames) = 0;
    virtual void OMSI_CALL SetOmsiClient(IOmsiClient* client) = 0;
    virtual int OMSI_CALL SetSessionParameters(const wchar* sessionId, ISessionParameters* parameters) = 0;
    virtual int OMSI_CALL GetTerminalProductSerialNumber(const wchar* sessionId, const wchar* connectionId,
                                                         IOmsiString* serialNumber) = 0;
    virtual int OMSI_CALL GetPhoneModelInformationExt(const wchar* sessionId, const wchar* actionId, const wchar* connectionId,
                                                      const wchar* productType, IPhoneModelInformation* model) = 0;
    /* texts: production serial number, warranty date code, PRI, ERI, PRL versions, in that order;
       numbers[3]: number of NAMs, ERI supported, PRL supported. */
    virtual int OMSI_CALL GetExtendedPhoneInfo(const wchar* sessionId, const wchar* connectionId, IStringList* texts,
                                               int* numbers) = 0;
    virtual int OMSI_CALL QueueSettingsFile(const wchar* sessionId, const wchar* connectionId, ISettingsFile* settingsFile) = 0;
    virtual int OMSI_CALL WriteQueuedSettingsFilesToPhoneAsync(const wchar* sessionId, const wchar* actionId,
                                                               const wchar* connectionId) = 0;
    virtual int OMSI_CALL SaveSettingsToFile(const wchar* sessionId, const wchar* connectionId, ISettingsFile* settingsFile,
                                             const wchar* settings) = 0;
    virtual int OMSI_CALL LoadSettingsFromFile(const wchar* sessionId, const wchar* connectionId, ISettingsFile* settingsFile,
                                               IOmsiString* settingsData) = 0;
    virtual int OMSI_CALL SetFirmwareVersionFilter(const wchar* sessionId, int firmwareVersionFilter, int downgradeEnabled) = 0;
    virtual int OMSI_CALL GetPhoneTestDefinitions(const wchar* sessionId, const wchar* actionId, const wchar* connectionId,
                                                  const wchar* modelName, IBinary* testDefinitions) = 0;
    virtual int OMSI_CALL PhoneManualTest(const wchar* sessionId, const wchar* actionId, const wchar* connectionId,
                                          IBinary* testSet, IBinary* fullResult) = 0;
};

/* The factories the adapter finds with GetProcAddress. */
extern "C" {
typedef IOmsiManufacturer* (*CreateOmsiManufacturerFn)();
typedef IOmsiManufacturerExt* (*CreateOmsiManufacturerExtFn)();
}

#endif
