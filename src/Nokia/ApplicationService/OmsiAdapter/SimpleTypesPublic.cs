/*
 * Managed data types that the adapter hands to callers: abstract public contracts, plus concrete
 * classes holding phone, firmware, partial-backup-option, session, proxy, connection, progress and
 * model information. A few classes fill themselves from native structures through internal unsafe
 * methods. These methods cast the incoming interface pointer to a concrete native type, read its
 * fields through Module1 getters and build new managed strings from the results. The
 * partial-backup-option and phone-model lists derive from small collection wrappers whose Insert
 * is protected, so entries are appended only through each list's Add methods and are read by count
 * and index. Most holders are plain fields with no validation, and objects without a constructor
 * start with null strings, zero numbers and false flags until something sets them.
 */
namespace Nokia.ApplicationService.OmsiAdapter {
    using Microsoft.VisualC;
    using System;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Read-only view over a list of partial backup options; subclasses append through Insert, and
    /// nothing removes or reorders entries once added.
    /// </summary>
    public class PartialBackupOptionCollection {
        /// <summary>
        /// Created in the constructor and never reassigned, so Count and the indexer never see a
        /// null list.
        /// </summary>
        private Collection<IPartialBackupOptionPublic> m_list;

        public PartialBackupOptionCollection() {
            m_list = new Collection<IPartialBackupOptionPublic>();
        }

        public int Count {
            get { return m_list.Count; }
        }

        /// <summary>
        /// Delegates to Collection&lt;T&gt;, so an index below zero or at or above Count throws
        /// ArgumentOutOfRangeException rather than returning null.
        /// </summary>
        public IPartialBackupOptionPublic this[int index] {
            get { return m_list[index]; }
        }

        /// <summary>
        /// Protected so only derived lists decide how entries are built; it appends at the end,
        /// keeping insertion order, and accepts duplicates and null.
        /// </summary>
        protected void Insert(IPartialBackupOptionPublic item) {
            m_list.Add(item);
        }
    }

    /// <summary>
    /// Declares the Add contract for option lists; the inherited Item indexer is marked as the
    /// type's default member for late-bound callers.
    /// </summary>
    [DefaultMember("Item")]
    public abstract class IPartialBackupOptionListPublic : PartialBackupOptionCollection {
        /// <summary>
        /// Implementations build the option, append it and return it, so the caller can keep a
        /// reference to the stored entry.
        /// </summary>
        public abstract IPartialBackupOptionPublic Add(string id, [MarshalAs(UnmanagedType.U1)] bool isDefault, string description);
    }
    
    /// <summary>
    /// Six independent support flags with read-write access; every accessor marshals its bool as
    /// one byte (UnmanagedType.U1) instead of the four-byte default, and new flag accessors need
    /// the same attribute to stay consistent.
    /// </summary>
    public abstract class IFunctionSupportPublic {
        public abstract bool IsUsageSupported { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public abstract bool IsBackupSupported { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public abstract bool IsPartialBackupSupported { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public abstract bool IsRecoverySupported { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public abstract bool IsSettingsSupported { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public abstract bool IsSelfTestSupported { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    }
    
    /// <summary>
    /// Byte buffer contract: Buffer exposes the stored bytes as a collection and BufferSize reports
    /// how many bytes it holds.
    /// </summary>
    public abstract class IBinaryPublic {
        public abstract Collection<byte> Buffer { get; }

        public abstract int BufferSize { get; }
    }

    /// <summary>
    /// Phone description contract: public members read and write the values, and internal members
    /// fill parts of it from native structures.
    /// </summary>
    public abstract class IPhoneInfoPublic {
        public abstract IPhoneIdentifierPublic PhoneId { get; }

        public abstract IFirmwareVersionPublic FirmwareVersion { get; }

        public abstract string ModelName { get; set; }

        public abstract string HardwareId { get; set; }

        public abstract string SerialNumber { get; set; }

        public abstract IPartialBackupOptionListPublic PartialBackupOptionList { get; }

        public abstract IFunctionSupportPublic SupportedFunctions { get; }

        public abstract IBinaryPublic ModelImage { get; }

        public abstract IBinaryPublic SetModelImage(Collection<byte> imageBuffer);

        /// <summary>
        /// These internal unsafe members take raw native interface pointers, so only code inside
        /// this assembly can call or override them; outside callers see a read-only shape for
        /// identifier, firmware, options and support.
        /// </summary>
        internal unsafe abstract void AddFunctionSupport(IFunctionSupport* functionSupport);

        internal unsafe abstract void SetFirmwareVersion(IFirmwareVersion* firmwareVersion);

        internal unsafe abstract void AddPartialBackupOption(IPartialBackupOption* partialBackupOption);

        internal unsafe abstract void SetPhoneIdentification(IPhoneIdentifier* phoneIdentifier);
    }
    
    /// <summary>
    /// Firmware update contract: a list of available versions, the id of the default one, and
    /// flags; versions enter the list from native data through the internal AddFirmwareVersion.
    /// </summary>
    public abstract class IUpdateInformationPublic {
        public abstract IFirmwareVersionListPublic FirmwareVersionList { get; }

        public abstract string DefaultFirmwareVersionId { get; set; }

        /// <summary>
        /// An int rather than a bool, so callers get whatever number was set instead of a true or
        /// false value.
        /// </summary>
        public abstract int FirmwareUpdateRecommended { get; set; }

        public abstract bool HighLevelUpdateSupported { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        internal unsafe abstract void AddFirmwareVersion(IFirmwareVersion* firmwareVersion);
    }
    
    /// <summary>
    /// Progress report contract: a numeric activity code and name, plus progress values for the
    /// current activity and for the whole action.
    /// </summary>
    public abstract class IProgressPublic {
        public abstract int ActivityCode { get; set; }

        public abstract string ActivityName { get; set; }

        public abstract int ActivityProgress { get; set; }

        public abstract int TotalActionProgress { get; set; }
    }
    
    /// <summary>
    /// Same model data as IPhoneModelInformationPublic, but SupportedFunctions is read-only and
    /// there is no AddConnectionHardware, so hardware names go straight into the ConnectionHardware
    /// collection.
    /// </summary>
    public abstract class IPhoneModelInformationExtPublic {
        public abstract string ModelName { get; set; }

        public abstract Collection<string> ConnectionHardware { get; }

        public abstract IFunctionSupportPublic SupportedFunctions { get; }

        public abstract IBinaryPublic ModelImage { get; }

        public abstract IBinaryPublic SetModelImage(Collection<byte> imageBuffer);
    }
    
    /// <summary>
    /// Extended phone identity strings and counters; EriSupported and PrlSupported are ints, not
    /// bools, so callers compare them to numbers.
    /// </summary>
    public abstract class IPhoneInfoExtPublic {
        public abstract string ProductionSerialNumber { get; set; }

        public abstract string AutomaticCustomerWarrantyDateCode { get; set; }

        public abstract string PriVersion { get; set; }

        public abstract string EriVersion { get; set; }

        public abstract string PrlVersion { get; set; }

        public abstract int NumberOfNams { get; set; }

        public abstract int EriSupported { get; set; }

        public abstract int PrlSupported { get; set; }
    }
    
    /// <summary>
    /// Pairs a settings type name with a file path; both are plain strings with no format checks.
    /// </summary>
    public abstract class ISettingsFilePublic {
        public abstract string SettingsType { get; set; }

        public abstract string SettingsFilePathName { get; set; }
        
    }
    
    /// <summary>
    /// Model information contract whose SupportedFunctions can be replaced as a whole and whose
    /// connection hardware is appended through AddConnectionHardware.
    /// </summary>
    public abstract class IPhoneModelInformationPublic {
        public abstract string ModelName { get; set; }

        public abstract Collection<string> ConnectionHardware { get; }

        public abstract IFunctionSupportPublic SupportedFunctions { get; set; }

        public abstract IBinaryPublic ModelImage { get; }

        public abstract void AddConnectionHardware(string connectionHardware);

        public abstract IBinaryPublic SetModelImage(Collection<byte> imageBuffer);
    }

    /// <summary>
    /// Read-only view over a list of phone model entries, with the same append-only rules as
    /// PartialBackupOptionCollection.
    /// </summary>
    public class PhoneModelInformationCollection {
        private Collection<IPhoneModelInformationPublic> m_list;

        public PhoneModelInformationCollection() {
            m_list = new Collection<IPhoneModelInformationPublic>();
        }

        public int Count {
            get { return m_list.Count; }
        }

        public IPhoneModelInformationPublic this[int index] {
            get { return m_list[index]; }
        }

        /// <summary>
        /// Appends at the end with no duplicate or null check; only derived lists can reach it.
        /// </summary>
        protected void Insert(IPhoneModelInformationPublic item) {
            m_list.Add(item);
        }
    }

    /// <summary>
    /// Contract for phone model lists with two Add overloads: one for a single entry and one that
    /// merges another list.
    /// </summary>
    [DefaultMember("Item")]
    public abstract class IPhoneModelInformationListPublic : PhoneModelInformationCollection {
        public abstract void Add(IPhoneModelInformationPublic phoneModelInfo);

        /// <summary>
        /// Merging takes another list of the same abstract type, so entries can be gathered from
        /// several sources into one list.
        /// </summary>
        public abstract void Add(IPhoneModelInformationListPublic list);
    }

    /// <summary>
    /// Result of an adapter call: a numeric code where zero means success, plus a free-text error
    /// description.
    /// </summary>
    public class MethodInfo {
        private string errorDescription;
        /// <summary>
        /// Fixed at construction; there is no setter, so a result's code cannot change afterwards.
        /// </summary>
        private int returnValue;

        /// <summary>
        /// Any nonzero error, negative values included, makes IsSuccessful false; for example new
        /// MethodInfo(5) reports failure with ReturnValue 5.
        /// </summary>
        public MethodInfo(int error) {
            returnValue = error;
            // Starts as an empty string, not null, so callers can print or concatenate it without
            // a null check.
            errorDescription = "";
        }

        /// <summary>
        /// Parameterless form describes a successful call: code 0 and an empty description.
        /// </summary>
        public MethodInfo() {
            returnValue = 0;
            errorDescription = "";
        }

        public string ErrorDescription {
            get { return errorDescription; }
            set { errorDescription = value; }
        }

        public int ReturnValue {
            get { return returnValue; }
        }

        /// <summary>
        /// True only when the code is exactly zero.
        /// </summary>
        public bool IsSuccessful {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return returnValue == 0; }
        }
    }
    
    /// <summary>
    /// Talk time and operation time as plain ints; both read 0 until SetUsageInfo stores them.
    /// </summary>
    public class UsageInfo {
        private int talkTime;
        private int operationTime;

        /// <summary>
        /// Sets both values together in one call; there are no separate setters.
        /// </summary>
        public void SetUsageInfo(int talkTime, int operationTime) {
            this.talkTime = talkTime;
            this.operationTime = operationTime;
        }

        public int TalkTime {
            get { return talkTime; }
        }

        public int OperationTime {
            get { return operationTime; }
        }
    }
    
    /// <summary>
    /// Holds a backup id that stays null until set.
    /// </summary>
    public class BackupInfo {
        private string id;

        public string Id {
            get { return id; }
            set { id = value; }
        }
    }

    /// <summary>
    /// Proxy settings fixed at construction: every value, null included, is stored as given, and
    /// there are no setters.
    /// </summary>
    public class ProxySettingsPublic : IProxySettingsPublic {
        private string m_address;
        private string m_port;
        private string m_userName;
        private string m_password;
        private string m_autoConfigScript;

        public ProxySettingsPublic(string address, string port, string userName, string password, string autoConfigScript) {
            m_address = address;
            m_port = port;
            m_userName = userName;
            m_password = password;
            m_autoConfigScript = autoConfigScript;
        }

        public override string Address {
            get { return m_address; }
        }

        public override string Port {
            get { return m_port; }
        }

        public override string UserName {
            get { return m_userName; }
        }

        public override string Password {
            get { return m_password; }
        }

        public override string AutoConfigScript {
            get { return m_autoConfigScript; }
        }
    }

    /// <summary>
    /// Session settings fixed at construction; the proxy object and URL are stored by reference,
    /// not copied.
    /// </summary>
    public class SessionParametersPublic : ISessionParametersPublic {
        private string m_language;
        private string m_country;
        private bool m_offlineMode;
        private IProxySettingsPublic m_proxySettings;
        private Uri m_clientWSUrl;
        private string m_userName;

        /// <summary>
        /// No argument is checked, so null proxySettings or clientWSUrl reach callers unchanged
        /// through the getters.
        /// </summary>
        public SessionParametersPublic(string language, string country, [MarshalAs(UnmanagedType.U1)] bool offlineMode, IProxySettingsPublic proxySettings, Uri clientWSUrl, string userName) {
            m_language = language;
            m_country = country;
            m_offlineMode = offlineMode;
            m_proxySettings = proxySettings;
            m_clientWSUrl = clientWSUrl;
            m_userName = userName;
        }

        public override string Language {
            get { return m_language; }
        }

        public override string Country {
            get { return m_country; }
        }

        public override bool IsOfflineMode {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_offlineMode; }
        }

        public override IProxySettingsPublic ProxySettings {
            get { return m_proxySettings; }
        }

        public override Uri ClientWSUrl {
            get { return m_clientWSUrl; }
        }

        public override string UserName {
            get { return m_userName; }
        }
    }

    /// <summary>
    /// A device connection whose Id never changes, while its connected state and description can be
    /// changed, which UpdateConnection relies on.
    /// </summary>
    public class DeviceConnectionPublic : IDeviceConnectionPublic {
        private string m_Id;
        private bool m_isPhoneConnected;
        private string m_description;

        public DeviceConnectionPublic(string id, [MarshalAs(UnmanagedType.U1)] bool isPhoneConnected, string description) {
            m_Id = id;
            m_isPhoneConnected = isPhoneConnected;
            m_description = description;
        }

        public override string Id {
            get { return m_Id; }
        }

        /// <summary>
        /// Settable so an existing entry can be updated in place, and anyone already holding the
        /// object sees the new state.
        /// </summary>
        public override bool IsPhoneConnected {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_isPhoneConnected; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_isPhoneConnected = value; }
        }

        public override string Description {
            get { return m_description; }
            set { m_description = value; }
        }
    }
    
    /// <summary>
    /// Connection list that builds DeviceConnectionPublic entries from either native structures or
    /// plain values and updates entries by Id.
    /// </summary>
    [DefaultMember("Item")]
    public class DeviceConnectionListPublic : IDeviceConnectionListPublic {
        /// <summary>
        /// The incoming interface pointer is cast to CDeviceConnection*, so it must point to that
        /// concrete native type.
        /// </summary>
        internal unsafe override IDeviceConnectionPublic Add(IDeviceConnection* deviceConnection) {
            CDeviceConnection* connection = (CDeviceConnection*)deviceConnection;
            // A nonzero native state becomes true. Both strings are built as new managed strings,
            // and the call goes through the string-based Add so both paths create identical
            // entries.
            return Add(new string(Module1.GetConnectionName(connection)), Module1.GetConnectionState(connection) != 0,
                new string(Module1.GetConnectionDescription(connection)));
        }

        /// <summary>
        /// Creates the entry, appends it through Insert and returns the stored object, so later
        /// changes through that reference show up in the list.
        /// </summary>
        public override IDeviceConnectionPublic Add(string connectionId, [MarshalAs(UnmanagedType.U1)] bool isPhoneConnected, string description) {
            IDeviceConnectionPublic connection = new DeviceConnectionPublic(connectionId, isPhoneConnected, description);
            Insert(connection);
            return connection;
        }

        /// <summary>
        /// Finds the first entry whose Id equals updatedConnection.Id and copies its state and
        /// description onto it; when nothing matches, the list is left as it is and no entry is
        /// added.
        /// </summary>
        public override void UpdateConnection(IDeviceConnectionPublic updatedConnection) {
            for (int i = 0; i < Count; i++) {
                IDeviceConnectionPublic connection = this[i];
                // String == compares by value, ordinal and case-sensitive, so "USB1" and "usb1" do
                // not match; two null ids do match.
                if (connection.Id == updatedConnection.Id) {
                    // Fields are copied onto the stored object instead of replacing it, so
                    // references held elsewhere stay valid and see the update.
                    connection.IsPhoneConnected = updatedConnection.IsPhoneConnected;
                    connection.Description = updatedConnection.Description;
                    // Stops after the first match, so when ids repeat only the earliest entry is
                    // updated.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Holds the three identifier strings, each one replaceable after construction.
    /// </summary>
    public class PhoneIdentifierPublic : IPhoneIdentifierPublic {
        private string m_IMEINumber;
        private string m_ESNNumber;
        private string m_MEIDNumber;

        public PhoneIdentifierPublic(string imei, string esn, string meid) {
            m_IMEINumber = imei;
            m_ESNNumber = esn;
            m_MEIDNumber = meid;
        }

        public override string ImeiNumber {
            get { return m_IMEINumber; }
            set { m_IMEINumber = value; }
        }

        public override string EsnNumber {
            get { return m_ESNNumber; }
            set { m_ESNNumber = value; }
        }

        public override string MeidNumber {
            get { return m_MEIDNumber; }
            set { m_MEIDNumber = value; }
        }
    }

    /// <summary>
    /// Immutable firmware version record: all four strings are set once in the constructor.
    /// </summary>
    public class FirmwareVersionPublic : IFirmwareVersionPublic {
        private string m_Id;
        private string m_Version;
        private string m_productConfiguration;
        private string m_description;

        public FirmwareVersionPublic(string id, string version, string productConfiguration, string description) {
            m_Id = id;
            m_Version = version;
            m_productConfiguration = productConfiguration;
            m_description = description;
        }

        public override string Id {
            get { return m_Id; }
        }

        public override string Version {
            get { return m_Version; }
        }

        public override string ProductConfiguration {
            get { return m_productConfiguration; }
        }

        public override string Description {
            get { return m_description; }
        }
    }
    
    /// <summary>
    /// Firmware version list that builds each FirmwareVersionPublic from the given strings.
    /// </summary>
    [DefaultMember("Item")]
    public class FirmwareVersionListPublic : IFirmwareVersionListPublic {
        /// <summary>
        /// Builds the version, inserts it and returns the same instance; duplicate ids are
        /// accepted.
        /// </summary>
        public override IFirmwareVersionPublic Add(string id, string version, string productConfiguration, string description) {
            IFirmwareVersionPublic firmwareVersion = new FirmwareVersionPublic(id, version, productConfiguration, description);
            Insert(firmwareVersion);
            return firmwareVersion;
        }
    }
    
    /// <summary>
    /// Immutable backup option: id, default flag and description are set once in the constructor.
    /// </summary>
    public class PartialBackupOptionPublic : IPartialBackupOptionPublic {
        private string m_id;
        private bool m_default;
        private string m_description;

        public PartialBackupOptionPublic(string id, [MarshalAs(UnmanagedType.U1)] bool defaultValue, string description) {
            m_id = id;
            m_default = defaultValue;
            m_description = description;
        }

        public override string Id {
            get { return m_id; }
        }

        public override bool IsDefault {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_default; }
        }

        public override string Description {
            get { return m_description; }
        }
    }
    
    /// <summary>
    /// Concrete option list whose only way to add entries is building a PartialBackupOptionPublic
    /// from plain values.
    /// </summary>
    [DefaultMember("Item")]
    public class PartialBackupOptionListPublic : IPartialBackupOptionListPublic {
        /// <summary>
        /// Appends to the end through the inherited Insert and returns the new option, with no
        /// duplicate-id check.
        /// </summary>
        public override IPartialBackupOptionPublic Add(string id, [MarshalAs(UnmanagedType.U1)] bool isDefault, string description) {
            IPartialBackupOptionPublic option = new PartialBackupOptionPublic(id, isDefault, description);
            Insert(option);
            return option;
        }
    }
    
    /// <summary>
    /// Concrete holder for the six support flags, each readable and writable on its own.
    /// </summary>
    public class FunctionSupportPublic : IFunctionSupportPublic {
        private bool m_usageSupported;
        private bool m_backupSupported;
        private bool m_partialBackupSupported;
        private bool m_recoverySupported;
        private bool m_settingsSupported;
        private bool m_selfTestSupported;

        public FunctionSupportPublic([MarshalAs(UnmanagedType.U1)] bool usageSupported, [MarshalAs(UnmanagedType.U1)] bool backupSupported, [MarshalAs(UnmanagedType.U1)] bool partialBackupSupported, [MarshalAs(UnmanagedType.U1)] bool recoverySupported, [MarshalAs(UnmanagedType.U1)] bool settingsSupported, [MarshalAs(UnmanagedType.U1)] bool selfTestSupported) {
            m_usageSupported = usageSupported;
            m_backupSupported = backupSupported;
            m_partialBackupSupported = partialBackupSupported;
            m_recoverySupported = recoverySupported;
            m_settingsSupported = settingsSupported;
            m_selfTestSupported = selfTestSupported;
        }

        /// <summary>
        /// Leaves every flag at the bool default of false; PhoneInfoPublic uses this form before
        /// copying native values in.
        /// </summary>
        public FunctionSupportPublic() {
        }

        public override bool IsUsageSupported {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_usageSupported; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_usageSupported = value; }
        }

        public override bool IsBackupSupported {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_backupSupported; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_backupSupported = value; }
        }

        public override bool IsPartialBackupSupported {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_partialBackupSupported; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_partialBackupSupported = value; }
        }

        public override bool IsRecoverySupported {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_recoverySupported; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_recoverySupported = value; }
        }

        public override bool IsSettingsSupported {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_settingsSupported; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_settingsSupported = value; }
        }
        
        public override bool IsSelfTestSupported {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_selfTestSupported; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_selfTestSupported = value; }
        }
    }
    
    /// <summary>
    /// Byte buffer backed by a collection created in the constructor, so Buffer is never null.
    /// </summary>
    public class BinaryPublic : IBinaryPublic {
        private Collection<byte> m_buffer;

        public BinaryPublic() {
            m_buffer = new Collection<byte>();
        }

        /// <summary>
        /// Returns the live collection, not a copy: bytes added or removed through it change what
        /// BufferSize reports.
        /// </summary>
        public override Collection<byte> Buffer {
            get { return m_buffer; }
        }

        /// <summary>
        /// Always equal to the current element count of Buffer, for example 3 after three bytes are
        /// added.
        /// </summary>
        public override int BufferSize {
            get { return m_buffer.Count; }
        }
    }
    
    /// <summary>
    /// Phone description that has no constructor, so every field is null until the matching setter
    /// or internal fill method runs.
    /// </summary>
    public class PhoneInfoPublic : IPhoneInfoPublic {
        private IPhoneIdentifierPublic m_phoneIdentifier;
        private IFirmwareVersionPublic m_firmwareVersion;
        private string m_hardwareId;
        private string m_modelName;
        private string m_serialNumber;
        private IPartialBackupOptionListPublic m_partialBackupOptionList;
        private IFunctionSupportPublic m_functionSupport;
        private IBinaryPublic m_modelImage;

        public override IPhoneIdentifierPublic PhoneId {
            get { return m_phoneIdentifier; }
        }

        public override IFirmwareVersionPublic FirmwareVersion {
            get { return m_firmwareVersion; }
        }

        public override string ModelName {
            get { return m_modelName; }
            set { m_modelName = value; }
        }

        public override string HardwareId {
            get { return m_hardwareId; }
            set { m_hardwareId = value; }
        }

        public override string SerialNumber {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        public override IPartialBackupOptionListPublic PartialBackupOptionList {
            get { return m_partialBackupOptionList; }
        }

        public override IFunctionSupportPublic SupportedFunctions {
            get { return m_functionSupport; }
        }

        public override IBinaryPublic ModelImage {
            get { return m_modelImage; }
        }

        /// <summary>
        /// Each call creates a new BinaryPublic and fills it through OmsiHelper.CopyBytes, so an
        /// image returned by an earlier call stays a separate object.
        /// </summary>
        public override IBinaryPublic SetModelImage(Collection<byte> imageBuffer) {
            m_modelImage = new BinaryPublic();
            OmsiHelper.CopyBytes(imageBuffer, m_modelImage.Buffer);
            return m_modelImage;
        }

        /// <summary>
        /// Each call builds a fresh FunctionSupportPublic with all flags false and then fills it
        /// from the native structure, replacing any earlier support object.
        /// </summary>
        internal unsafe override void AddFunctionSupport(IFunctionSupport* functionSupport) {
            m_functionSupport = new FunctionSupportPublic();
            // The cast assumes the pointer really refers to a CFunctionSupport.
            OmsiHelper.CopyFunctionSupport((CFunctionSupport*)functionSupport, m_functionSupport);
        }

        /// <summary>
        /// Replaces the current firmware version with a new immutable record built from four
        /// strings read from the native structure.
        /// </summary>
        internal unsafe override void SetFirmwareVersion(IFirmwareVersion* firmwareVersion) {
            CFirmwareVersion* version = (CFirmwareVersion*)firmwareVersion;
            m_firmwareVersion = new FirmwareVersionPublic(new string(Module1.GetFirmwareVersionID(version)),
                new string(Module1.GetFirmwareVersionString(version)), new string(Module1.GetProductConfiguration(version)),
                new string(Module1.GetFirmwareDescription(version)));
        }

        /// <summary>
        /// The option list is made with the first option, so a phone without options keeps a null
        /// list.
        /// </summary>
        internal unsafe override void AddPartialBackupOption(IPartialBackupOption* partialBackupOption) {
            CPartialBackupOption* option = (CPartialBackupOption*)partialBackupOption;
            if (m_partialBackupOptionList == null) {
                m_partialBackupOptionList = new PartialBackupOptionListPublic();
            }
            // Each call appends one option, and a nonzero native default value becomes true;
            // options with the same id are all kept.
            m_partialBackupOptionList.Add(new string(Module1.GetOptionId(option)), Module1.GetOptionDefault(option) != 0,
                new string(Module1.GetOptionDescription(option)));
        }

        /// <summary>
        /// Replaces the identifier with a new object holding the IMEI, ESN and MEID strings read
        /// from the native structure.
        /// </summary>
        internal unsafe override void SetPhoneIdentification(IPhoneIdentifier* phoneIdentifier) {
            CPhoneIdentifier* identifier = (CPhoneIdentifier*)phoneIdentifier;
            m_phoneIdentifier = new PhoneIdentifierPublic(new string(Module1.GetPhoneImei(identifier)),
                new string(Module1.GetPhoneEsn(identifier)), new string(Module1.GetPhoneMeid(identifier)));
        }
    }
    
    /// <summary>
    /// Update information whose version list is created up front, so AddFirmwareVersion and
    /// FirmwareVersionList work on a fresh object.
    /// </summary>
    public class UpdateInformationPublic : IUpdateInformationPublic {
        private IFirmwareVersionListPublic m_firmwareVersionList;
        private string m_defaultFirmwareVersionID;
        private int m_firmwareUpdateRecommended;
        private bool m_highLevelUpdateSupported;

        public UpdateInformationPublic() {
            m_firmwareVersionList = new FirmwareVersionListPublic();
            // Starts empty rather than null. The recommendation value starts at 0 and the
            // high-level flag at false.
            m_defaultFirmwareVersionID = "";
        }

        public override IFirmwareVersionListPublic FirmwareVersionList {
            get { return m_firmwareVersionList; }
        }

        public override string DefaultFirmwareVersionId {
            get { return m_defaultFirmwareVersionID; }
            set { m_defaultFirmwareVersionID = value; }
        }

        public override int FirmwareUpdateRecommended {
            get { return m_firmwareUpdateRecommended; }
            set { m_firmwareUpdateRecommended = value; }
        }

        public override bool HighLevelUpdateSupported {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_highLevelUpdateSupported; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_highLevelUpdateSupported = value; }
        }

        /// <summary>
        /// Appends one version built from the native structure's four strings; calling it twice
        /// with the same structure adds two entries.
        /// </summary>
        internal unsafe override void AddFirmwareVersion(IFirmwareVersion* firmwareVersion) {
            CFirmwareVersion* version = (CFirmwareVersion*)firmwareVersion;
            m_firmwareVersionList.Add(new string(Module1.GetFirmwareVersionID(version)), new string(Module1.GetFirmwareVersionString(version)),
                new string(Module1.GetProductConfiguration(version)), new string(Module1.GetFirmwareDescription(version)));
        }
    }

    /// <summary>
    /// Progress holder with settable fields; the ints start at 0.
    /// </summary>
    public class ProgressPublic : IProgressPublic {
        private int m_activityCode;
        /// <summary>
        /// Initialised to an empty string so ActivityName is not null before the first update,
        /// though a caller may still set null.
        /// </summary>
        private string m_activityName = "";
        private int m_activityProgress;
        private int m_totalActionProgress;

        public ProgressPublic() {
        }

        public override int ActivityCode {
            get { return m_activityCode; }
            set { m_activityCode = value; }
        }

        public override string ActivityName {
            get { return m_activityName; }
            set { m_activityName = value; }
        }

        public override int ActivityProgress {
            get { return m_activityProgress; }
            set { m_activityProgress = value; }
        }

        public override int TotalActionProgress {
            get { return m_totalActionProgress; }
            set { m_totalActionProgress = value; }
        }
    }
    
    /// <summary>
    /// Extended model information whose image, support flags and hardware list are all created in
    /// the constructor, so none of them is null; ModelName stays null until set.
    /// </summary>
    public class PhoneModelInformationExtPublic : IPhoneModelInformationExtPublic {
        private string m_modelName;
        private Collection<string> m_connectionHardware;
        private IFunctionSupportPublic m_functionSupport;
        private IBinaryPublic m_modelImage;

        public PhoneModelInformationExtPublic() {
            m_modelImage = new BinaryPublic();
            m_functionSupport = new FunctionSupportPublic();
            m_connectionHardware = new Collection<string>();
        }

        public override string ModelName {
            get { return m_modelName; }
            set { m_modelName = value; }
        }

        /// <summary>
        /// Returns the live collection, so callers add hardware names directly to it.
        /// </summary>
        public override Collection<string> ConnectionHardware {
            get { return m_connectionHardware; }
        }

        public override IFunctionSupportPublic SupportedFunctions {
            get { return m_functionSupport; }
        }

        /// <summary>
        /// Unlike the other model and phone classes, this fills the existing BinaryPublic in place,
        /// so the object returned here is the same one ModelImage returned before.
        /// </summary>
        public override IBinaryPublic SetModelImage(Collection<byte> imageBuffer) {
            OmsiHelper.CopyBytes(imageBuffer, m_modelImage.Buffer);
            return m_modelImage;
        }
        public override IBinaryPublic ModelImage {
            get { return m_modelImage; }
        }
    }
    
    /// <summary>
    /// Extended phone identity with no constructor: strings start null and the three counters start
    /// at 0.
    /// </summary>
    public class PhoneInfoExtPublic : IPhoneInfoExtPublic {
        private string m_PSN;
        private string m_automaticCustomerWarrantyDateCode;
        private string m_PRIVersion;
        private string m_PRLVersion;
        private string m_ERIVersion;
        private int m_numberOfNAMs;
        private int m_ERISupported;
        private int m_PRLSupported;

        public override string ProductionSerialNumber {
            get { return m_PSN; }
            set { m_PSN = value; }
        }

        public override string AutomaticCustomerWarrantyDateCode {
            get { return m_automaticCustomerWarrantyDateCode; }
            set { m_automaticCustomerWarrantyDateCode = value; }
        }

        public override string PriVersion {
            get { return m_PRIVersion; }
            set { m_PRIVersion = value; }
        }

        public override string PrlVersion {
            get { return m_PRLVersion; }
            set { m_PRLVersion = value; }
        }

        public override string EriVersion {
            get { return m_ERIVersion; }
            set { m_ERIVersion = value; }
        }

        public override int NumberOfNams {
            get { return m_numberOfNAMs; }
            set { m_numberOfNAMs = value; }
        }

        public override int EriSupported {
            get { return m_ERISupported; }
            set { m_ERISupported = value; }
        }

        public override int PrlSupported {
            get { return m_PRLSupported; }
            set { m_PRLSupported = value; }
        }
    }
    
    /// <summary>
    /// Model information with every member created in the constructor, so reads never hit null
    /// unless SupportedFunctions is later set to null.
    /// </summary>
    public class PhoneModelInformationPublic : IPhoneModelInformationPublic {
        private string m_modelName;
        private Collection<string> m_connectionHardware;
        private IFunctionSupportPublic m_supportedFunctions;
        private IBinaryPublic m_modelImage;

        public PhoneModelInformationPublic() {
            m_connectionHardware = new Collection<string>();
            // All six flags are passed as false explicitly, which gives the same state as the
            // parameterless FunctionSupportPublic constructor.
            m_supportedFunctions = new FunctionSupportPublic(false, false, false, false, false, false);
            m_modelImage = new BinaryPublic();
        }

        public override string ModelName {
            get { return m_modelName; }
            set { m_modelName = value; }
        }

        public override Collection<string> ConnectionHardware {
            get { return m_connectionHardware; }
        }

        /// <summary>
        /// The setter replaces the whole support object, so flags changed on the previous object no
        /// longer affect this model.
        /// </summary>
        public override IFunctionSupportPublic SupportedFunctions {
            get { return m_supportedFunctions; }
            set { m_supportedFunctions = value; }
        }

        public override IBinaryPublic ModelImage {
            get { return m_modelImage; }
        }

        /// <summary>
        /// Appends to the same collection ConnectionHardware returns, with no duplicate or null
        /// check.
        /// </summary>
        public override void AddConnectionHardware(string connectionHardware) {
            m_connectionHardware.Add(connectionHardware);
        }

        /// <summary>
        /// Replaces the image with a new BinaryPublic on each call, leaving any earlier returned
        /// image untouched.
        /// </summary>
        public override IBinaryPublic SetModelImage(Collection<byte> imageBuffer) {
            m_modelImage = new BinaryPublic();
            OmsiHelper.CopyBytes(imageBuffer, m_modelImage.Buffer);
            return m_modelImage;
        }
    }

    /// <summary>
    /// Phone model list that stores the entries it is given, adding them by reference rather than
    /// by copy.
    /// </summary>
    [DefaultMember("Item")]
    public class PhoneModelInformationListPublic : IPhoneModelInformationListPublic {
        public override void Add(IPhoneModelInformationPublic phoneModelInfo) {
            Insert(phoneModelInfo);
        }

        /// <summary>
        /// Appends every entry of the other list in index order, so both lists then share the same
        /// model objects.
        /// </summary>
        public override void Add(IPhoneModelInformationListPublic list) {
            // A null list is ignored and nothing is added.
            if (list != null) {
                for (int i = 0; i < list.Count; i++) {
                    Insert(list[i]);
                }
            }
        }
    }
    
    /// <summary>
    /// Settings file holder with no constructor; both strings stay null until set.
    /// </summary>
    public class SettingsFilePublic : ISettingsFilePublic {
        private string m_settingsType;
        private string m_settingsFilePathName;

        public override string SettingsType {
            get { return m_settingsType; }
            set { m_settingsType = value; }
        }

        public override string SettingsFilePathName {
            get { return m_settingsFilePathName; }
            set { m_settingsFilePathName = value; }
        }
    }
}
