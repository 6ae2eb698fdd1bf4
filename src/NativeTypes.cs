/*
 * The native types the adapter works on, sized by the byte offsets Module1 reads and writes
 * (32-bit layouts: pointers and ints are 4 bytes, a wstring is 28). Interfaces are
 * the vptr alone.
 */
using System.Runtime.InteropServices;

namespace std {
	/// <summary>
	/// The struct has no fields, so its Size alone sets how big it is: sizeof and Marshal.SizeOf
	/// both report 24, and pointer arithmetic on a DeviceConnectionVector* steps 24 bytes per
	/// element. Nothing inside can be read by member name; any contents must be reached by byte
	/// offset from the struct's address.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct DeviceConnectionVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct FirmwareVersionVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct SettingsFileVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct ModuleInformationVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct PartialBackupOptionVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct PhoneModelInformationVector { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct OmsiStringVector { }
	/// <summary>
	/// None of the vector, holder or base sizes is derived from another. If the native size
	/// changes, each 24-byte declaration in this group has to be edited by hand, or pointer steps
	/// over arrays of the ones left alone will land on the wrong bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct SettingsFileVectorHolder { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct SettingsFileVectorBase { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct ModuleInformationVectorHolder { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct ModuleInformationVectorBase { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct FirmwareVersionIteratorRangeBase { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct FirmwareVersionIteratorRange { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct DeviceConnectionIteratorRangeBase { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct DeviceConnectionIteratorRange { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct PartialBackupOptionVectorHolder { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct PartialBackupOptionVectorBase { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct PhoneModelInformationVectorHolder { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct PhoneModelInformationVectorBase { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct OmsiStringVectorHolder { }
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct OmsiStringVectorBase { }
	/// <summary>
	/// Each iterator takes 8 bytes, which is room for two 4-byte words in the 32-bit layout. A
	/// DeviceConnectionIterator* moved forward by 3 lands 24 bytes past where it started.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct DeviceConnectionIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct DeviceConnectionPtrIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct FirmwareVersionIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct FirmwareVersionPtrIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct SettingsFileIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct SettingsFileConstIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ModuleInformationIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ModuleInformationConstIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct PartialBackupOptionConstIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct PartialBackupOptionIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct PhoneModelInformationConstIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct PhoneModelInformationIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct OmsiStringConstIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct OmsiStringIterator { }
	/// <summary>
	/// With LayoutKind.Sequential and no fields, the layout kind has no effect. Only Size decides
	/// the extent, so these declarations carry sizes and never any field order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct _Container_base_aux { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct _Iterator_base_aux { }
	/// <summary>
	/// These 4-byte types are half the width of the 8-byte iterators above. An array of four of
	/// them spans 16 bytes, and a pointer step over them moves 4 bytes at a time.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct DeviceConnectionIteratorAdapter { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct DeviceConnectionIteratorBaseAdapter { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct FirmwareVersionIteratorAdapter { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct FirmwareVersionIteratorBaseAdapter { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct SettingsFileRanitBase { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct SettingsFileIteratorCore { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct ModuleInformationRanitBase { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct ModuleInformationIteratorCore { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct PartialBackupOptionRanitBase { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct PartialBackupOptionIteratorCore { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct PhoneModelInformationRanitBase { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct PhoneModelInformationIteratorCore { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct OmsiStringRanitBase { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct OmsiStringIteratorCore { }
	/// <summary>
	/// Size = 1 matches the C++ rule that an empty class still takes up one byte. An empty C#
	/// struct would also get size 1, so the explicit value only makes the one-byte extent plain to
	/// see.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _Scalar_ptr_iterator_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct random_access_iterator_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _Range_checked_iterator_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _Undefined_move_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct _Unchanged_checked_iterator_base_type_tag { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct AllocatorTag { }
	/// <summary>
	/// Every allocator type is a one-byte empty block. A field of this type inside a larger struct
	/// would still use at least one byte, plus any padding the surrounding layout adds.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct DeviceConnectionAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct FirmwareVersionAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct OmsiStringAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct PhoneModelInformationAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct SettingsFileAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct PartialBackupOptionAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct ModuleInformationAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct NativeMoveHelper { }
	/// <summary>
	/// A pointer to wstring moves 28 bytes per step, so two consecutive strings span 56 bytes.
	/// Copying one by value in C# copies all 28 bytes as they are, with no native copy logic run.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct wstring { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct exception { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct ad { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct al { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ia { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct ios_base { }

	/// <summary>
	/// The nested facet is a type declaration, not a field. It adds nothing to locale's 8 bytes and
	/// has its own separate 8-byte size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct locale {
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct facet { }
	}
}

/// <summary>
/// Every C-prefixed size in this group is a multiple of 4, from CBinary's 12 up to
/// CPhoneInformation's 360, which is 90 four-byte words. A new or changed size that isn't a
/// multiple of 4 would break that pattern.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CDateTime { }
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct CDeviceConnection { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CDeviceConnectionList { }
/// <summary>
/// Sizes matter most when stepping over arrays. Element 2 of a CFirmwareVersion* starts 232 bytes
/// after element 0, which is 2 × 116.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 116)]
internal struct CFirmwareVersion { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CFirmwareVersionList { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CFunctionSupport { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct CManufacturerDataHandler { }
/// <summary>
/// CModuleInformation is 156 bytes, so a contiguous run of ten of them spans 1560 bytes. Each
/// offset into one element must stay below 156 to remain inside it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 156)]
internal struct CModuleInformation { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CModuleInformationList { }
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct COmsiClient { }
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct COmsiString { }
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct CPartialBackupOption { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CPartialBackupOptionList { }
[StructLayout(LayoutKind.Sequential, Size = 88)]
internal struct CPhoneIdentifier { }
/// <summary>
/// CPhoneInformation is the largest block in the file. A local of this type reserves 360 bytes, and
/// passing it by value copies all 360 rather than a pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 360)]
internal struct CPhoneInformation { }
[StructLayout(LayoutKind.Sequential, Size = 100)]
internal struct CPhoneModelInformation { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CPhoneModelInformationList { }
[StructLayout(LayoutKind.Sequential, Size = 132)]
internal struct CPhoneUpdateReport { }
[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct CProgress { }
[StructLayout(LayoutKind.Sequential, Size = 144)]
internal struct CProxySettings { }
/// <summary>
/// CSessionParameters is 264 bytes, the second largest here. The same copy-by-value cost applies,
/// so passing it by pointer avoids moving 264 bytes per call.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 264)]
internal struct CSessionParameters { }
[StructLayout(LayoutKind.Sequential, Size = 60)]
internal struct CSettingsFile { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CStringList { }
[StructLayout(LayoutKind.Sequential, Size = 68)]
internal struct CUpdateInformation { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct CDLLInterfaceFactory { }
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct CBinary { }
/// <summary>
/// Windows declares handle types as a struct holding a single int, which gives 4 bytes. HINSTANCE
/// itself is a pointer to this struct, so the struct's own contents are never the handle value.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HINSTANCE__ { }
/// <summary>
/// The 12 bytes match the Win32 SECURITY_ATTRIBUTES on 32-bit: a DWORD length, a 4-byte descriptor
/// pointer and a 4-byte BOOL.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct _SECURITY_ATTRIBUTES { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _s__ThrowInfo { }
/// <summary>
/// The 8 bytes match the Win32 EXCEPTION_POINTERS on 32-bit: two 4-byte pointers, one to the
/// exception record and one to the context record.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _EXCEPTION_POINTERS { }
/// <summary>
/// Because every interface struct is 4 bytes, sizeof on one of these types gives the size of the
/// vptr and never the size of the object behind an interface pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IBinary { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IDateTime { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IDeviceConnection { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IDeviceConnectionList { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IFirmwareVersion { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IFirmwareVersionList { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IFunctionSupport { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IModuleInformation { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IOmsiManufacturer { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IOmsiManufacturerExt { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IPartialBackupOption { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IPartialBackupOptionList { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IPhoneIdentifier { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IPhoneInformation { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IPhoneModelInformation { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IPhoneModelInformationList { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IProgress { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IProxySettings { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ISessionParameters { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ISettingsFile { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IStringList { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IOmsiString { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IUpdateInformation { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IOmsiClient { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IOmsiConnectionAlert { }

/// <summary>
/// The states of the progress statics in Module1.
/// </summary>
internal static class CrtImplementationDetails
{
	internal static class Progress
	{
		/// <summary>
		/// None is the only named state and has the value 0, so a zero-filled field of this type
		/// reads as None. Its underlying type is int, which takes 4 bytes.
		/// </summary>
		internal enum State { None }
	}
}
