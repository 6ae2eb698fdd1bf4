/*
 * The adapter's native objects as the module sees them: constructors, destructors and the list
 * Adds that the interfaces need, and the vtables. A vtable is built once from ThisCall delegates
 * over the Module1 functions of its class, in the order the functions stand in the files;
 * stubs/omsi.h declares the same slots. Every object is made with @new and starts with its vptr.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using std;

internal unsafe partial class Module1
{
	/// <summary>
	/// ThisCall passes the object pointer e where native member calls expect it, so these delegates
	/// can fill vtable slots. The digit in each name counts the arguments after e. Every delegate
	/// returns IntPtr, so void members return IntPtr.Zero.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.ThisCall)]
	internal delegate IntPtr NativeMethod0(IntPtr e);

	[UnmanagedFunctionPointer(CallingConvention.ThisCall)]
	internal delegate IntPtr NativeMethod1(IntPtr e, IntPtr a);

	[UnmanagedFunctionPointer(CallingConvention.ThisCall)]
	internal delegate IntPtr NativeMethod2(IntPtr e, IntPtr a, IntPtr b);

	[UnmanagedFunctionPointer(CallingConvention.ThisCall)]
	internal delegate IntPtr NativeMethod3(IntPtr e, IntPtr a, IntPtr b, IntPtr c);

	[UnmanagedFunctionPointer(CallingConvention.ThisCall)]
	internal delegate IntPtr NativeMethod8(IntPtr e, IntPtr a, IntPtr b, IntPtr c, IntPtr d, IntPtr f, IntPtr g, IntPtr h, IntPtr i);

	/// <summary>
	/// The delegates stay referenced here for the life of the process, since native code keeps
	/// their function pointers in the vtables.
	/// </summary>
	private static readonly List<Delegate> vtableMethods = new List<Delegate>();

	/// <summary>
	/// Slot i of the table is methods[i], so the argument order is the slot order.
	/// </summary>
	internal static IntPtr MakeVTable(params Delegate[] methods)
	{
		// One IntPtr per delegate; a five-method table takes 20 bytes in a 32-bit process.
		IntPtr* table = (IntPtr*)@new((uint)(methods.Length * sizeof(IntPtr)));
		for (int i = 0; i < methods.Length; i++)
		{
			// Each call appends to the static list, which grows by methods.Length for every table
			// built. Each VTables field is initialised once, so each table is built once.
			vtableMethods.Add(methods[i]);
			table[i] = Marshal.GetFunctionPointerForDelegate(methods[i]);
		}
		return (IntPtr)table;
	}

	/// <summary>
	/// The address in slot index of the object's vtable, for calls into module objects.
	/// </summary>
	internal static void* Slot(void* e, int index)
	{
		// Reads the vptr at offset 0, then the entry at index. For example, index 2 on a device
		// connection yields the GetConnectionDescription thunk.
		return (*(void***)e)[index];
	}

	/// <summary>
	/// Appends a pointer to a vector of pointers (first, last and end at +12, +16 and +20),
	/// doubling its storage when it is full.
	/// </summary>
	internal static void AppendPointer(void* e, void* element)
	{
		// The three slot pointers are addressed through e, so the updates below write straight
		// into the vector.
		void*** first = (void***)((byte*)e + 12);
		void*** last = (void***)((byte*)e + 16);
		void*** end = (void***)((byte*)e + 20);
		// last equal to end means there is no free slot. A freshly zeroed vector has both null, so
		// the first append always allocates.
		if (*last == *end)
		{
			// Pointer subtraction gives an element count, not bytes.
			uint count = (uint)(*last - *first);
			// An empty vector gets 4 slots. Appending a fifth element to a full 4-slot vector
			// grows it to 8, then 16, and so on.
			uint capacity = count == 0u ? 4u : count * 2u;
			// Slots are taken as 4 bytes, the width the element getters scale by.
			void** buffer = (void**)@new(capacity * 4u);
			if (count > 0u)
			{
				// The old contents are copied before the old block is deleted. With count 0 there
				// is no old block to copy or free.
				memmove_s(buffer, capacity * 4u, *first, count * 4u);
				delete(*first);
			}
			*first = buffer;
			*last = buffer + count;
			*end = buffer + capacity;
		}
		**last = element;
		*last = *last + 1;
	}

	/// <summary>
	/// Writes the table pointer at offset 0, where Slot reads it.
	/// </summary>
	private static void SetVPtr(void* e, IntPtr vtable)
	{
		*(IntPtr*)e = vtable;
	}

	/// <summary>
	/// Each offset names a wstring embedded in the object; ConstructStrings(e, 4, 36), for
	/// instance, builds a device connection's two strings.
	/// </summary>
	private static void ConstructStrings(void* e, params int[] offsets)
	{
		foreach (int offset in offsets)
		{
			ConstructString((wstring*)((byte*)e + offset));
		}
	}

	/// <summary>
	/// Takes the same offsets ConstructStrings was given for that object, since each one is
	/// destroyed as a wstring.
	/// </summary>
	private static void DestroyStrings(void* e, params int[] offsets)
	{
		foreach (int offset in offsets)
		{
			DestroyString((wstring*)((byte*)e + offset));
		}
	}

	/// <summary>
	/// A vector with no storage: container base, allocator and the three slot pointers all zero.
	/// </summary>
	private static void ConstructVector(void* e)
	{
		// Six 32-bit words cover bytes 0 to 23. The last is the end pointer at 20 that
		// AppendPointer reads.
		for (int i = 0; i < 6; i++)
		{
			((int*)e)[i] = 0;
		}
	}

	/// <summary>
	/// A device connection holds strings at 4 and 36. Its connected flag starts at 0 and is
	/// overwritten by AddDeviceConnection.
	/// </summary>
	internal static CDeviceConnection* ConstructDeviceConnection(CDeviceConnection* e)
	{
		SetVPtr(e, VTables.DeviceConnection);
		ConstructStrings(e, 4, 36);
		SetConnected(e, 0);
		return e;
	}

	/// <summary>
	/// Destroys the two strings only; the object's own memory is not freed here.
	/// </summary>
	internal static void bhk(CDeviceConnection* e)
	{
		DestroyStrings(e, 4, 36);
	}

	internal static CDeviceConnectionList* ConstructDeviceConnectionList(CDeviceConnectionList* e)
	{
		SetVPtr(e, VTables.DeviceConnectionList);
		// The vector sits right after the vptr, so its first pointer is at byte 16 of the list.
		ConstructVector((byte*)e + 4);
		return e;
	}

	internal static IDeviceConnection* AddDeviceConnection(CDeviceConnectionList* e, char* strName, int connected, char* strDescription)
	{
		// Each entry is a separate @new block, constructed in place before its fields are set from
		// the arguments.
		CDeviceConnection* connection = ConstructDeviceConnection((CDeviceConnection*)@new((uint)sizeof(CDeviceConnection)));
		AssignString((wstring*)((byte*)connection + 4), strName);
		SetConnected(connection, connected);
		AssignString((wstring*)((byte*)connection + 36), strDescription);
		AppendPointer((byte*)e + 4, connection);
		// The caller gets the same object the list stores, viewed as its interface.
		return (IDeviceConnection*)connection;
	}

	/// <summary>
	/// The list owns its entries: each is deleted before the vector itself is torn down.
	/// </summary>
	internal static void* DeleteDeviceConnectionList(CDeviceConnectionList* e, uint p)
	{
		// Each entry is deleted with flag 1, the bit that frees the object in the Delete functions
		// shown here.
		for (uint i = 0; i < GetDeviceConnectionCount(e); i++)
		{
			DeleteDeviceConnection((CDeviceConnection*)GetDeviceConnectionAt(e, i), 1);
		}
		DestroyDeviceConnectionIteratorRange((DeviceConnectionIteratorRange*)((byte*)e + 4));
		// Bit 0 of p decides whether the list's own memory goes too. Owners of embedded lists pass
		// 0, as cav does for its string list.
		if ((p & 1) != 0)
		{
			delete(e);
		}
		// Returns e in both cases, the pattern every Delete function here follows.
		return e;
	}

	internal static CFirmwareVersion* ConstructFirmwareVersion(CFirmwareVersion* e)
	{
		SetVPtr(e, VTables.FirmwareVersion);
		// Strings sit 28 bytes apart (4, 32, 60, 88), the size a wstring takes in this layout.
		ConstructStrings(e, 4, 32, 60, 88);
		return e;
	}

	/// <summary>
	/// Destroys the four strings; the block itself is not freed here.
	/// </summary>
	internal static void bly(CFirmwareVersion* e)
	{
		DestroyStrings(e, 4, 32, 60, 88);
	}

	internal static CFirmwareVersionList* ConstructFirmwareVersionList(CFirmwareVersionList* e)
	{
		SetVPtr(e, VTables.FirmwareVersionList);
		ConstructVector((byte*)e + 4);
		return e;
	}

	/// <summary>
	/// Takes no arguments: the new version starts with four empty strings, to be set through its
	/// vtable setters.
	/// </summary>
	internal static IFirmwareVersion* AddFirmwareVersion(CFirmwareVersionList* e)
	{
		CFirmwareVersion* version = ConstructFirmwareVersion((CFirmwareVersion*)@new((uint)sizeof(CFirmwareVersion)));
		AppendPointer((byte*)e + 4, version);
		return (IFirmwareVersion*)version;
	}

	internal static void DestroyFirmwareVersionList(CFirmwareVersionList* e)
	{
		// Unlike DeleteDeviceConnectionList, this takes no flag and never frees the list itself.
		// DeleteUpdateInformation uses it for the list embedded at offset 4.
		for (uint i = 0; i < GetFirmwareVersionCount(e); i++)
		{
			DeleteFirmwareVersion((CFirmwareVersion*)GetFirmwareVersionAt(e, i), 1);
		}
		DestroyFirmwareVersionIteratorRange((FirmwareVersionIteratorRange*)((byte*)e + 4));
	}

	internal static CFunctionSupport* ConstructFunctionSupport(CFunctionSupport* e)
	{
		SetVPtr(e, VTables.FunctionSupport);
		// Words 1 to 6 (bytes 4 to 27) are zeroed, and the vptr in word 0 is kept, so the object
		// spans 28 bytes.
		for (int i = 1; i < 7; i++)
		{
			((int*)e)[i] = 0;
		}
		return e;
	}

	internal static CPartialBackupOption* ConstructPartialBackupOption(CPartialBackupOption* e)
	{
		SetVPtr(e, VTables.PartialBackupOption);
		ConstructStrings(e, 4, 36);
		// The default flag starts at 0.
		SetOptionDefault(e, 0);
		return e;
	}

	internal static void bwr(CPartialBackupOption* e)
	{
		DestroyStrings(e, 4, 36);
	}

	internal static CPartialBackupOptionList* ConstructPartialBackupOptionList(CPartialBackupOptionList* e)
	{
		SetVPtr(e, VTables.PartialBackupOptionList);
		ConstructVector((byte*)e + 4);
		return e;
	}

	internal static IPartialBackupOption* AddPartialBackupOption(CPartialBackupOptionList* e)
	{
		// Built with @new and appended; the caller receives the same object as an interface.
		CPartialBackupOption* option = ConstructPartialBackupOption((CPartialBackupOption*)@new((uint)sizeof(CPartialBackupOption)));
		AppendPointer((byte*)e + 4, option);
		return (IPartialBackupOption*)option;
	}

	internal static void DestroyPartialBackupOptionList(CPartialBackupOptionList* e)
	{
		// Entries are freed one by one, then the vector goes through ResetOptionVector. The list's
		// own memory is left alone.
		for (uint i = 0; i < GetOptionListCount(e); i++)
		{
			DeletePartialBackupOption((CPartialBackupOption*)GetOptionListItem(e, i), 1);
		}
		ResetOptionVector((PartialBackupOptionVectorHolder*)((byte*)e + 4));
	}

	internal static CPhoneIdentifier* ConstructPhoneIdentifier(CPhoneIdentifier* e)
	{
		SetVPtr(e, VTables.PhoneIdentifier);
		// Three strings at 4, 32 and 60; the object ends at 88.
		ConstructStrings(e, 4, 32, 60);
		return e;
	}

	internal static void* DeletePhoneIdentifier(CPhoneIdentifier* e, uint p)
	{
		// There is no container to walk: only the three strings, then the block if bit 0 of p is
		// set.
		DestroyStrings(e, 4, 32, 60);
		if ((p & 1) != 0)
		{
			delete(e);
		}
		return e;
	}

	/// <summary>
	/// A binary buffer: the bytes at offset 4, allocated with new, and their count at offset 8.
	/// </summary>
	internal static CBinary* ConstructBinary(CBinary* e)
	{
		// The data pointer and byte count both start empty, before any SetBinaryData.
		SetVPtr(e, VTables.Binary);
		*(byte**)((byte*)e + 4) = null;
		*(uint*)((byte*)e + 8) = 0u;
		return e;
	}

	internal static byte* GetBinaryData(CBinary* e)
	{
		return *(byte**)((byte*)e + 4);
	}

	internal static uint GetBinarySize(CBinary* e)
	{
		return *(uint*)((byte*)e + 8);
	}

	/// <summary>
	/// Copies size bytes from data, replacing what the buffer held.
	/// </summary>
	internal static void SetBinaryData(CBinary* e, byte* data, uint size)
	{
		// The new buffer is filled before the old one is released, so data may even point into the
		// buffer being replaced.
		byte* buffer = (byte*)@new(size);
		// size serves as both the destination capacity and the count, so exactly size bytes are
		// copied. A size of 0 still calls @new(0).
		memmove_s(buffer, size, data, size);
		DestroyBinary(e);
		*(byte**)((byte*)e + 4) = buffer;
		*(uint*)((byte*)e + 8) = size;
	}

	internal static void DestroyBinary(CBinary* e)
	{
		// Frees only the bytes and leaves the pointer and count as they were. SetBinaryData
		// overwrites both straight after, and DeleteBinary drops the whole object.
		delete(*(byte**)((byte*)e + 4));
	}

	internal static void* DeleteBinary(CBinary* e, uint p)
	{
		DestroyBinary(e);
		if ((p & 1) != 0)
		{
			delete(e);
		}
		return e;
	}

	internal static CPhoneInformation* ConstructPhoneInformation(CPhoneInformation* e)
	{
		SetVPtr(e, VTables.PhoneInformation);
		// Each member starts where the previous one ends. The identifier spans 88 bytes (4 to 92),
		// the firmware version 116 (92 to 208), the option list 28 (vptr plus the 24-byte vector,
		// to 236) and the function support 28, reaching 264.
		ConstructPhoneIdentifier((CPhoneIdentifier*)((byte*)e + 4));
		ConstructFirmwareVersion((CFirmwareVersion*)((byte*)e + 92));
		ConstructPartialBackupOptionList((CPartialBackupOptionList*)((byte*)e + 208));
		ConstructFunctionSupport((CFunctionSupport*)((byte*)e + 236));
		ConstructStrings(e, 264, 292, 320);
		ConstructBinary((CBinary*)((byte*)e + 348));
		return e;
	}

	internal static void* DeletePhoneInformation(CPhoneInformation* e, uint p)
	{
		// Embedded members use flag 0 or non-freeing helpers, since their memory is part of this
		// block. The function support owns nothing and needs no teardown.
		DeletePhoneIdentifier((CPhoneIdentifier*)((byte*)e + 4), 0);
		DeleteFirmwareVersion((CFirmwareVersion*)((byte*)e + 92), 0);
		DestroyPartialBackupOptionList((CPartialBackupOptionList*)((byte*)e + 208));
		DestroyStrings(e, 264, 292, 320);
		DestroyBinary((CBinary*)((byte*)e + 348));
		if ((p & 1) != 0)
		{
			delete(e);
		}
		return e;
	}

	internal static CUpdateInformation* ConstructUpdateInformation(CUpdateInformation* e)
	{
		// The firmware list takes bytes 4 to 31, so the single string follows at 32. Both flags
		// start at 0.
		SetVPtr(e, VTables.UpdateInformation);
		ConstructFirmwareVersionList((CFirmwareVersionList*)((byte*)e + 4));
		ConstructStrings(e, 32);
		SetUpdateRecommended(e, 0u);
		SetUpdateSupported(e, 0);
		return e;
	}

	internal static void* DeleteUpdateInformation(CUpdateInformation* e, uint p)
	{
		// The embedded list is torn down without freeing its memory, then the string.
		DestroyFirmwareVersionList((CFirmwareVersionList*)((byte*)e + 4));
		DestroyStrings(e, 32);
		if ((p & 1) != 0)
		{
			delete(e);
		}
		return e;
	}

	internal static COmsiString* ConstructOmsiString(COmsiString* e)
	{
		SetVPtr(e, VTables.OmsiString);
		ConstructStrings(e, 4);
		return e;
	}

	/// <summary>
	/// Destroys the string only; the object's memory stays allocated.
	/// </summary>
	internal static void DestroyOmsiString(COmsiString* e)
	{
		DestroyStrings(e, 4);
	}

	internal static CStringList* ConstructStringList(CStringList* e)
	{
		SetVPtr(e, VTables.StringList);
		ConstructVector((byte*)e + 4);
		return e;
	}

	/// <summary>
	/// Reaches the entry through the list's checked iterator, so an index past the count is
	/// reported like any other out-of-range step.
	/// </summary>
	internal static char* GetStringListAt(CStringList* e, uint nIndex)
	{
		OmsiStringIterator iterator;
		// The local iterator is filled from the vector at offset 4 before being advanced by
		// nIndex.
		BeginIterator((OmsiStringVector*)((byte*)e + 4), &iterator);
		AdvanceIteratorOffset(&iterator, (int)nIndex);
		// Dereferencing yields the COmsiString* slot, whose text comes back through
		// GetClientString.
		return GetClientString(*GetIteratorPtr(&iterator));
	}

	internal static void AddString(CStringList* e, char* strString)
	{
		// Each added string gets its own COmsiString entry, which the list later frees.
		COmsiString* entry = ConstructOmsiString((COmsiString*)@new((uint)sizeof(COmsiString)));
		SetClientString(entry, strString);
		AppendPointer((byte*)e + 4, entry);
	}

	internal static void* DeleteStringList(CStringList* e, uint p)
	{
		// The entries are the slots from the vector's first pointer, at offset 4 + 12.
		COmsiString** entries = *(COmsiString***)((byte*)e + 16);
		// entries is read once before the loop; the bound is re-read from GetStringListCount on
		// each pass.
		for (uint i = 0; i < GetStringListCount(e); i++)
		{
			// Flag 1 frees each entry, the same call the OmsiString table's last slot makes.
			ReleaseOmsiString(entries[i], 1);
		}
		// The vector's storage is cleared only after every entry it points to is gone.
		ClearContainer((OmsiStringVectorHolder*)((byte*)e + 4));
		if ((p & 1) != 0)
		{
			delete(e);
		}
		return e;
	}

	internal static CPhoneModelInformation* ConstructPhoneModelInformation(CPhoneModelInformation* e)
	{
		SetVPtr(e, VTables.PhoneModelInformation);
		// Name string at 4, string list at 32, function support at 60 and binary at 88, each
		// member 28 bytes after the one before.
		ConstructStrings(e, 4);
		ConstructStringList((CStringList*)((byte*)e + 32));
		ConstructFunctionSupport((CFunctionSupport*)((byte*)e + 60));
		ConstructBinary((CBinary*)((byte*)e + 88));
		return e;
	}

	/// <summary>
	/// The function support at 60 is skipped, as it owns no strings or buffers.
	/// </summary>
	internal static void cav(CPhoneModelInformation* e)
	{
		DestroyStrings(e, 4);
		// Flag 0 keeps the embedded list's memory, which belongs to this model.
		DeleteStringList((CStringList*)((byte*)e + 32), 0);
		DestroyBinary((CBinary*)((byte*)e + 88));
	}

	internal static CPhoneModelInformationList* ConstructPhoneModelInformationList(CPhoneModelInformationList* e)
	{
		SetVPtr(e, VTables.PhoneModelInformationList);
		ConstructVector((byte*)e + 4);
		return e;
	}

	internal static IPhoneModelInformation* AddPhoneModelInformation(CPhoneModelInformationList* e)
	{
		CPhoneModelInformation* model = ConstructPhoneModelInformation((CPhoneModelInformation*)@new((uint)sizeof(CPhoneModelInformation)));
		AppendPointer((byte*)e + 4, model);
		return (IPhoneModelInformation*)model;
	}

	internal static void* DeletePhoneModelInformationList(CPhoneModelInformationList* e, uint p)
	{
		// Each model is freed with flag 1 before the vector is reset.
		for (uint i = 0; i < GetPhoneModelCount(e); i++)
		{
			DeletePhoneModelInformation((CPhoneModelInformation*)GetPhoneModelAt(e, i), 1);
		}
		ResetPhoneModelVector((PhoneModelInformationVectorHolder*)((byte*)e + 4));
		if ((p & 1) != 0)
		{
			delete(e);
		}
		return e;
	}

	internal static CProxySettings* ConstructProxySettings(CProxySettings* e, char* strAddress, char* strPort, char* strUserName, char* strPassword, char* strAutoConfigScript)
	{
		SetVPtr(e, VTables.ProxySettings);
		// The five strings are constructed first, then assigned from the arguments in offset
		// order.
		ConstructStrings(e, 4, 32, 60, 88, 116);
		AssignString((wstring*)((byte*)e + 4), strAddress);
		AssignString((wstring*)((byte*)e + 32), strPort);
		AssignString((wstring*)((byte*)e + 60), strUserName);
		AssignString((wstring*)((byte*)e + 88), strPassword);
		AssignString((wstring*)((byte*)e + 116), strAutoConfigScript);
		return e;
	}

	/// <summary>
	/// The proxy settings are built in place at offset 64 by the caller, with their own values.
	/// </summary>
	internal static CSessionParameters* ConstructSessionParameters(CSessionParameters* e, char* strLanguage, char* strCountry, int bOfflineMode, char* strClientWSUrl, char* strUserName)
	{
		SetVPtr(e, VTables.SessionParameters);
		// The offline flag is a plain int at 60, just before the proxy block that starts at 64.
		ConstructStrings(e, 4, 32, 208, 236);
		AssignString((wstring*)((byte*)e + 4), strLanguage);
		AssignString((wstring*)((byte*)e + 32), strCountry);
		*(int*)((byte*)e + 60) = bOfflineMode;
		AssignString((wstring*)((byte*)e + 208), strClientWSUrl);
		AssignString((wstring*)((byte*)e + 236), strUserName);
		return e;
	}

	internal static void* DeleteSessionParameters(CSessionParameters* e, uint p)
	{
		// The list includes the proxy settings' strings: 64 plus 4, 32, 60, 88 and 116 gives 68,
		// 96, 124, 152 and 180, so no separate proxy teardown runs.
		DestroyStrings(e, 4, 32, 68, 96, 124, 152, 180, 208, 236);
		if ((p & 1) != 0)
		{
			delete(e);
		}
		return e;
	}

	/// <summary>
	/// A settings file: its type at offset 4 and its path at offset 32.
	/// </summary>
	internal static CSettingsFile* ConstructSettingsFile(CSettingsFile* e, char* strSettingsType, char* strSettingsFilePathName)
	{
		SetVPtr(e, VTables.SettingsFile);
		ConstructStrings(e, 4, 32);
		// The setters run after construction and are the same ones the vtable slots call.
		SetSettingsType(e, strSettingsType);
		SetSettingsFilePathName(e, strSettingsFilePathName);
		return e;
	}

	internal static char* GetSettingsType(CSettingsFile* e)
	{
		return GetStringData((wstring*)((byte*)e + 4));
	}

	internal static char* GetSettingsFilePathName(CSettingsFile* e)
	{
		return GetStringData((wstring*)((byte*)e + 32));
	}

	internal static void SetSettingsType(CSettingsFile* e, char* strSettingsType)
	{
		AssignString((wstring*)((byte*)e + 4), strSettingsType);
	}

	internal static void SetSettingsFilePathName(CSettingsFile* e, char* strSettingsFilePathName)
	{
		AssignString((wstring*)((byte*)e + 32), strSettingsFilePathName);
	}

	internal static void DestroySettingsFileMembers(CSettingsFile* e)
	{
		DestroyStrings(e, 4, 32);
	}

	internal static void DestroyModuleInformationMembers(CModuleInformation* e)
	{
		// Five strings from 4 to 116 (ending at 144) and the binary at 144.
		DestroyStrings(e, 4, 32, 60, 88, 116);
		DestroyBinary((CBinary*)((byte*)e + 144));
	}

	/// <summary>
	/// The handler is its settings-file queue alone, a vector at offset 0.
	/// </summary>
	internal static CManufacturerDataHandler* ConstructManufacturerDataHandler(CManufacturerDataHandler* e)
	{
		// No vptr precedes this vector, so AppendPointer and the teardown work on e directly.
		ConstructVector(e);
		return e;
	}

	internal static void QueueSettingsFile(CManufacturerDataHandler* e, CSettingsFile* settingsFile)
	{
		AppendPointer(e, settingsFile);
	}

	/// <summary>
	/// Deletes every queued file and leaves the queue empty.
	/// </summary>
	internal static void ClearSettingsFiles(CManufacturerDataHandler* e)
	{
		// Each queued file is freed with flag 1 before the vector storage is disposed.
		for (uint i = 0; i < GetSettingsFileCount(e); i++)
		{
			ReleaseSettingsFile((CSettingsFile*)GetSettingsFileAt(e, i), 1);
		}
		DisposeVector((SettingsFileVectorHolder*)e);
	}

	/// <summary>
	/// Loads the module at path into the first handle slot and asks its two factories for the
	/// interfaces; FreeDllLibraries releases it.
	/// </summary>
	internal static ErrorCode LoadManufacturerModule(CDLLInterfaceFactory* e, char* path, IOmsiManufacturer** manufacturer, IOmsiManufacturerExt** manufacturerExt)
	{
		// A null handle means the load failed, and nothing has been stored in the factory yet.
		HINSTANCE__* module = LoadLibraryW(path);
		if (module == null)
		{
			return ErrorCode.OMSI_MODULE_LOAD_FAILED;
		}

		void* createManufacturer;
		void* createManufacturerExt;
		// GetProcAddress takes null-terminated ANSI names, hence the explicit \0. The byte arrays
		// are pinned only while the lookups run.
		fixed (byte* name = Encoding.ASCII.GetBytes("CreateOmsiManufacturer\0"), nameExt = Encoding.ASCII.GetBytes("CreateOmsiManufacturerExt\0"))
		{
			createManufacturer = GetProcAddress(module, (sbyte*)name);
			createManufacturerExt = GetProcAddress(module, (sbyte*)nameExt);
		}
		// Both exports are required. If either is missing, the module is freed again and the
		// outputs are left untouched.
		if (createManufacturer == null || createManufacturerExt == null)
		{
			FreeLibrary(module);
			return ErrorCode.OMSI_MODULE_NOT_COMPATIBLE;
		}

		*(HINSTANCE__**)e = module;
		*manufacturer = ((delegate* unmanaged[Cdecl]<IOmsiManufacturer*>)createManufacturer)();
		*manufacturerExt = ((delegate* unmanaged[Cdecl]<IOmsiManufacturerExt*>)createManufacturerExt)();
		// On success the handle sits in the first word of e, and both factories, called with no
		// arguments under Cdecl, have filled the outputs.
		return ErrorCode.OMSI_OK;
	}

	/// <summary>
	/// Slot order is the argument order to MakeVTable, so inserting or reordering a lambda shifts
	/// every later slot that native callers index.
	/// </summary>
	private static class VTables
	{
		/// <summary>
		/// int and uint arguments arrive as IntPtr and are narrowed by cast. Setters return
		/// IntPtr.Zero only to fit the delegate type.
		/// </summary>
		internal static readonly IntPtr DeviceConnection = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetConnectionName((CDeviceConnection*)e)),
			(NativeMethod0)(e => (IntPtr)GetConnectionState((CDeviceConnection*)e)),
			(NativeMethod0)(e => (IntPtr)GetConnectionDescription((CDeviceConnection*)e)),
			(NativeMethod1)((e, a) => { SetConnected((CDeviceConnection*)e, (int)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => (IntPtr)DeleteDeviceConnection((CDeviceConnection*)e, (uint)a)));

		/// <summary>
		/// Of the list Add slots, this is the only one taking three arguments, hence NativeMethod3.
		/// </summary>
		internal static readonly IntPtr DeviceConnectionList = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetDeviceConnectionCount((CDeviceConnectionList*)e)),
			(NativeMethod1)((e, a) => (IntPtr)GetDeviceConnectionAt((CDeviceConnectionList*)e, (uint)a)),
			(NativeMethod3)((e, a, b, c) => (IntPtr)AddDeviceConnection((CDeviceConnectionList*)e, (char*)a, (int)b, (char*)c)));

		internal static readonly IntPtr FirmwareVersion = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetFirmwareVersionID((CFirmwareVersion*)e)),
			(NativeMethod0)(e => (IntPtr)GetFirmwareVersionString((CFirmwareVersion*)e)),
			(NativeMethod0)(e => (IntPtr)GetProductConfiguration((CFirmwareVersion*)e)),
			(NativeMethod0)(e => (IntPtr)GetFirmwareDescription((CFirmwareVersion*)e)),
			(NativeMethod1)((e, a) => { SetFirmwareVersionID((CFirmwareVersion*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetFirmwareVersionString((CFirmwareVersion*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetProductConfiguration((CFirmwareVersion*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetFirmwareDescription((CFirmwareVersion*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => (IntPtr)DeleteFirmwareVersion((CFirmwareVersion*)e, (uint)a)));

		internal static readonly IntPtr FirmwareVersionList = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetFirmwareVersionCount((CFirmwareVersionList*)e)),
			(NativeMethod1)((e, a) => (IntPtr)GetFirmwareVersionAt((CFirmwareVersionList*)e, (uint)a)),
			(NativeMethod0)(e => (IntPtr)AddFirmwareVersion((CFirmwareVersionList*)e)));

		/// <summary>
		/// The six setters fill slots 0 to 5 and the six getters slots 6 to 11, in matching order.
		/// </summary>
		internal static readonly IntPtr FunctionSupport = MakeVTable(
			(NativeMethod1)((e, a) => { SetUsageSupported((CFunctionSupport*)e, (int)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetBackupSupported((CFunctionSupport*)e, (int)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetPartialBackupSupported((CFunctionSupport*)e, (int)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetRecoverySupported((CFunctionSupport*)e, (int)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetSettingsSupported((CFunctionSupport*)e, (int)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetSelfTestSupported((CFunctionSupport*)e, (int)a); return IntPtr.Zero; }),
			(NativeMethod0)(e => (IntPtr)GetUsageSupported((CFunctionSupport*)e)),
			(NativeMethod0)(e => (IntPtr)GetBackupSupported((CFunctionSupport*)e)),
			(NativeMethod0)(e => (IntPtr)GetPartialBackupSupported((CFunctionSupport*)e)),
			(NativeMethod0)(e => (IntPtr)GetRecoverySupported((CFunctionSupport*)e)),
			(NativeMethod0)(e => (IntPtr)GetSettingsSupported((CFunctionSupport*)e)),
			(NativeMethod0)(e => (IntPtr)GetSelfTestSupported((CFunctionSupport*)e)));

		internal static readonly IntPtr PartialBackupOption = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetOptionId((CPartialBackupOption*)e)),
			(NativeMethod0)(e => (IntPtr)GetOptionDefault((CPartialBackupOption*)e)),
			(NativeMethod0)(e => (IntPtr)GetOptionDescription((CPartialBackupOption*)e)),
			(NativeMethod1)((e, a) => { SetOptionId((CPartialBackupOption*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetOptionDefault((CPartialBackupOption*)e, (int)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetOptionDescription((CPartialBackupOption*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => (IntPtr)DeletePartialBackupOption((CPartialBackupOption*)e, (uint)a)));

		internal static readonly IntPtr PartialBackupOptionList = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetOptionListCount((CPartialBackupOptionList*)e)),
			(NativeMethod1)((e, a) => (IntPtr)GetOptionListItem((CPartialBackupOptionList*)e, (uint)a)),
			(NativeMethod0)(e => (IntPtr)AddPartialBackupOption((CPartialBackupOptionList*)e)));

		/// <summary>
		/// The last slot copies from another identifier. Unlike the entry tables, this one has no
		/// Delete slot.
		/// </summary>
		internal static readonly IntPtr PhoneIdentifier = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetPhoneImei((CPhoneIdentifier*)e)),
			(NativeMethod0)(e => (IntPtr)GetPhoneEsn((CPhoneIdentifier*)e)),
			(NativeMethod0)(e => (IntPtr)GetPhoneMeid((CPhoneIdentifier*)e)),
			(NativeMethod1)((e, a) => { SetPhoneImei((CPhoneIdentifier*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetPhoneEsn((CPhoneIdentifier*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetPhoneMeid((CPhoneIdentifier*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => (IntPtr)CopyPhoneIdentifier((CPhoneIdentifier*)e, (CPhoneIdentifier*)a)));

		/// <summary>
		/// The only table with a NativeMethod2 slot, carrying the data pointer and byte count to
		/// SetBinaryData.
		/// </summary>
		internal static readonly IntPtr Binary = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetBinaryData((CBinary*)e)),
			(NativeMethod0)(e => (IntPtr)GetBinarySize((CBinary*)e)),
			(NativeMethod2)((e, a, b) => { SetBinaryData((CBinary*)e, (byte*)a, (uint)b); return IntPtr.Zero; }));

		/// <summary>
		/// Each embedded member has two getters side by side; the final slot returns the binary.
		/// </summary>
		internal static readonly IntPtr PhoneInformation = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetPhoneIdentifier((CPhoneInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetPhoneIdentifierRef((CPhoneInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetFirmwareVersion((CPhoneInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetFirmwareVersionRef((CPhoneInformation*)e)),
			(NativeMethod1)((e, a) => { SetHardwareId((CPhoneInformation*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod0)(e => (IntPtr)GetHardwareId((CPhoneInformation*)e)),
			(NativeMethod1)((e, a) => { SetModelName((CPhoneInformation*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod0)(e => (IntPtr)GetModelName((CPhoneInformation*)e)),
			(NativeMethod1)((e, a) => { SetSerialNumber((CPhoneInformation*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod0)(e => (IntPtr)GetSerialNumber((CPhoneInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetPartialBackupOptions((CPhoneInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetPartialBackupOptionsRef((CPhoneInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetFunctionSupport((CPhoneInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetFunctionSupportRef((CPhoneInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetBinary((CPhoneInformation*)e)));

		internal static readonly IntPtr StringList = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetStringListCount((CStringList*)e)),
			(NativeMethod1)((e, a) => (IntPtr)GetStringListAt((CStringList*)e, (uint)a)),
			(NativeMethod1)((e, a) => { AddString((CStringList*)e, (char*)a); return IntPtr.Zero; }));

		/// <summary>
		/// Slot 3 frees the entry through ReleaseOmsiString, which DeleteStringList also calls
		/// directly.
		/// </summary>
		internal static readonly IntPtr OmsiString = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetClientString((COmsiString*)e)),
			(NativeMethod1)((e, a) => { SetClientString((COmsiString*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => (IntPtr)CopyClientString((COmsiString*)e, (COmsiString*)a)),
			(NativeMethod1)((e, a) => (IntPtr)ReleaseOmsiString((COmsiString*)e, (uint)a)));

		internal static readonly IntPtr PhoneModelInformation = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetModelInfoName((CPhoneModelInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetModelStringList((CPhoneModelInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetModelStringListRef((CPhoneModelInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetModelFunctionSupport((CPhoneModelInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetModelFunctionSupportRef((CPhoneModelInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetModelBinary((CPhoneModelInformation*)e)),
			(NativeMethod1)((e, a) => { SetModelInfoName((CPhoneModelInformation*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => (IntPtr)DeletePhoneModelInformation((CPhoneModelInformation*)e, (uint)a)));

		internal static readonly IntPtr PhoneModelInformationList = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetPhoneModelCount((CPhoneModelInformationList*)e)),
			(NativeMethod1)((e, a) => (IntPtr)GetPhoneModelAt((CPhoneModelInformationList*)e, (uint)a)),
			(NativeMethod0)(e => (IntPtr)AddPhoneModelInformation((CPhoneModelInformationList*)e)));

		/// <summary>
		/// Setters in slots 2 to 4 come before their getters in slots 5 to 7.
		/// </summary>
		internal static readonly IntPtr UpdateInformation = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetUpdateFirmwareList((CUpdateInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetUpdateFirmwareListRef((CUpdateInformation*)e)),
			(NativeMethod1)((e, a) => { SetFirmwareId((CUpdateInformation*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetUpdateRecommended((CUpdateInformation*)e, (uint)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetUpdateSupported((CUpdateInformation*)e, (int)a); return IntPtr.Zero; }),
			(NativeMethod0)(e => (IntPtr)GetFirmwareId((CUpdateInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetUpdateRecommended((CUpdateInformation*)e)),
			(NativeMethod0)(e => (IntPtr)GetUpdateSupported((CUpdateInformation*)e)));

		/// <summary>
		/// Five getters, then a copy from another proxy-settings object in slot 5.
		/// </summary>
		internal static readonly IntPtr ProxySettings = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetProxyAddress((CProxySettings*)e)),
			(NativeMethod0)(e => (IntPtr)GetProxyPort((CProxySettings*)e)),
			(NativeMethod0)(e => (IntPtr)GetProxyUserName((CProxySettings*)e)),
			(NativeMethod0)(e => (IntPtr)GetProxyPassword((CProxySettings*)e)),
			(NativeMethod0)(e => (IntPtr)GetProxyAutoConfigScript((CProxySettings*)e)),
			(NativeMethod1)((e, a) => (IntPtr)CopyProxySettings((CProxySettings*)e, (CProxySettings*)a)));

		internal static readonly IntPtr SessionParameters = MakeVTable(
			(NativeMethod0)(e => (IntPtr)GetSessionLanguage((CSessionParameters*)e)),
			(NativeMethod0)(e => (IntPtr)GetSessionCountry((CSessionParameters*)e)),
			(NativeMethod0)(e => (IntPtr)GetSessionOfflineMode((CSessionParameters*)e)),
			(NativeMethod0)(e => (IntPtr)GetSessionProxySettings((CSessionParameters*)e)),
			(NativeMethod0)(e => (IntPtr)GetSessionClientWsUrl((CSessionParameters*)e)),
			(NativeMethod0)(e => (IntPtr)GetSessionUserName((CSessionParameters*)e)),
			(NativeMethod1)((e, a) => (IntPtr)CopySessionParameters((CSessionParameters*)e, (CSessionParameters*)a)));

		/// <summary>
		/// The release slot is at index 0 here. In the other tables that have a release or delete
		/// slot, it comes last.
		/// </summary>
		internal static readonly IntPtr SettingsFile = MakeVTable(
			(NativeMethod1)((e, a) => (IntPtr)ReleaseSettingsFile((CSettingsFile*)e, (uint)a)),
			(NativeMethod0)(e => (IntPtr)GetSettingsType((CSettingsFile*)e)),
			(NativeMethod0)(e => (IntPtr)GetSettingsFilePathName((CSettingsFile*)e)),
			(NativeMethod1)((e, a) => { SetSettingsType((CSettingsFile*)e, (char*)a); return IntPtr.Zero; }),
			(NativeMethod1)((e, a) => { SetSettingsFilePathName((CSettingsFile*)e, (char*)a); return IntPtr.Zero; }));
	}
}
