/*
 * Provides the low-level helpers behind the module's vectors of object pointers. Each vector is a
 * native container whose first-element pointer is read from byte offset 12. A checked iterator is
 * a raw struct whose first word is its owning container, so binding, clearing, reading and
 * comparing iterators all work on that one pointer. For each element type (device connections,
 * firmware versions, settings files, module information, partial backup options, phone models and
 * strings), much the same set repeats: a bounds-checked element address, vector-base teardown, a
 * length-error throw, and a size-checked allocation of pointer slots. It ends with fill, move and
 * copy wrappers that add tag arguments and forward to typed range helpers.
 */
using System.Runtime.InteropServices;
using std;

internal unsafe partial class Module1
{
    /// <summary>
    /// A checked iterator keeps its owning container at offset 0; null means unbound.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IteratorIsValid(std._Iterator_base_aux* e)
    {
        // Reads the word at offset 0 as a container pointer. An iterator left by InitIteratorBase
        // reads as invalid until BindIteratorToContainer stores a non-null container.
        return *(std._Container_base_aux**)e != null;
    }

    /// <summary>
    /// Overwrites any earlier binding. Passing null puts the iterator back in the unbound state
    /// that InitIteratorBase leaves.
    /// </summary>
    internal static void BindIteratorToContainer(std._Iterator_base_aux* e, std._Container_base_aux* container)
    {
        *(std._Container_base_aux**)e = container;
    }

    internal static std._Iterator_base_aux* InitIteratorBase(std._Iterator_base_aux* e)
    {
        *(std._Container_base_aux**)e = null;
        // Returning e lets the call be used directly as the iterator in the caller's expression.
        return e;
    }

    /// <summary>
    /// Base-level comparability: true when both iterators are bound to the same container.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IteratorEquals(std._Iterator_base_aux* e, std._Iterator_base_aux* _Right)
    {
        // Only the owner words are compared. Two iterators at different positions in one container
        // are therefore equal here, and two unbound iterators (both null) are equal as well.
        return *(std._Container_base_aux**)e == *(std._Container_base_aux**)_Right;
    }

    internal static std._Container_base_aux* GetIteratorContainer(std._Iterator_base_aux* e)
    {
        // Returns null for an unbound iterator.
        return *(std._Container_base_aux**)e;
    }

    internal static std.NativeValue* AssignValue(std.NativeValue* target, std.NativeValue* source)
    {
        return target;
    }

    internal static CDeviceConnection** GetDeviceConnectionElement(std.DeviceConnectionVector* e, uint _Pos)
    {
        // The size is an element count. Any index equal to it or larger, including every index of
        // an empty vector, goes to the invalid-parameter handler.
        if (GetDeviceConnectionSize(e) <= _Pos)
        {
            _invalid_parameter_noinfo();
        }

        // The first-element pointer is read as a 32-bit value at offset 12, and each slot is 4
        // bytes wide. For example, _Pos 3 yields first + 12.
        return (CDeviceConnection**)((nint)(*(int*)((nint)e + 12)) + (int)(_Pos * 4));
    }

    internal static void DisposeDeviceConnectionVectorBase(std.DeviceConnectionIteratorRangeBase* e)
    {
        // Teardown goes to ReleaseDeviceConnections with the same address viewed as the full
        // vector type, since the iterator-range base sits at the vector's start.
        ReleaseDeviceConnections((std.DeviceConnectionVector*)e);
    }

    internal static void ThrowDeviceConnectionVectorTooLong()
    {
        // The length error surfaces as a managed InvalidOperationException whose message names the
        // element type.
        throw new System.InvalidOperationException("vector<CDeviceConnection*> too long");
    }

    internal static void UninitializedFillDeviceConnectionPointers(CDeviceConnection** _First, uint _Count, CDeviceConnection** _Val, std.DeviceConnectionAllocator* _Al)
    {
        // The tag arguments carry no data. One is built from the start pointer alone, the other is
        // a fresh range-checked tag, and both travel with the count, value and allocator to
        // FillDeviceConnections.
        FillDeviceConnections(_First, _Count, _Val, _Al, GetScalarPtrIteratorTag(&_First, &_First), new std._Range_checked_iterator_tag());
    }

    internal static void DestroyDeviceConnectionPointers(CDeviceConnection** _First, CDeviceConnection** _Last, std.DeviceConnectionAllocator* _Al)
    {
        // Forwards the half-open range [_First, _Last) and the allocator, with a tag built from
        // both range ends.
        DeallocateDeviceConnectionRange(_First, _Last, _Al, GetScalarPtrIteratorTag(&_First, &_Last));
    }

    internal static CDeviceConnection** AllocateDeviceConnectionPointers(uint _Count, int typeHint)
    {
        // Above 0x3FFFFFFF slots the byte size would wrap in 32 bits.
        if (_Count > 1073741823)
        {
            // ThrowDeviceConnectionVectorTooLong always throws, so @new is only reached for counts
            // within the limit.
            ThrowDeviceConnectionVectorTooLong();
        }

        // Slots are a fixed 4 bytes, the same width the element getter uses when it scales _Pos. A
        // count of 0 asks @new for 0 bytes.
        return (CDeviceConnection**)@new(_Count * 4);
    }

    internal static CDeviceConnection** UninitializedMoveDeviceConnectionPointers(CDeviceConnection** _First, CDeviceConnection** _Last, CDeviceConnection** _Dest, std.DeviceConnectionAllocator* _Al)
    {
        // Unlike the copy helper below, this move builds its tag from the destination pointer
        // alone.
        return UninitializedMoveDeviceConnections(_First, _Last, _Dest, _Al, GetDeviceConnectionUndefinedMoveTag(&_Dest), new std._Range_checked_iterator_tag());
    }

    internal static void FillDeviceConnectionPointers(CDeviceConnection** _First, uint _Count, CDeviceConnection** _Val)
    {
        // Writes into slots that already exist. There is no allocator argument, unlike the
        // uninitialized fill above.
        FillNDeviceConnections(_First, _Count, _Val, new std._Range_checked_iterator_tag());
    }

    internal static CDeviceConnection** CopyDeviceConnectionPointersToAllocated(CDeviceConnection** _First, CDeviceConnection** _Last, CDeviceConnection** _Dest, std.DeviceConnectionAllocator* _Al)
    {
        // Returns whatever MoveDeviceConnectionsChecked returns, with the tag taken from the
        // source start and the destination.
        return MoveDeviceConnectionsChecked(_First, _Last, _Dest, _Al, GetScalarPtrIteratorTag(&_First, &_Dest), new std._Range_checked_iterator_tag());
    }

    internal static CFirmwareVersion** GetFirmwareVersionElement(std.FirmwareVersionVector* e, uint _Pos)
    {
        // Same bounds rule as the device-connection getter: an index at or past the count is
        // reported.
        if (GetFirmwareVersionSize(e) <= _Pos)
        {
            _invalid_parameter_noinfo();
        }

        // Same address arithmetic: with the first pointer at offset 12, _Pos 2 addresses first +
        // 8.
        return (CFirmwareVersion**)((nint)(*(int*)((nint)e + 12)) + (int)(_Pos * 4));
    }

    internal static void DisposeFirmwareVersionVectorBase(std.FirmwareVersionIteratorRangeBase* e)
    {
        // The range base and the full vector share one address, so the cast hands the whole vector
        // to ReleaseFirmwareVersions.
        ReleaseFirmwareVersions((std.FirmwareVersionVector*)e);
    }

    internal static void ThrowFirmwareVersionVectorTooLong()
    {
        // Thrown as a managed exception whose message names this element type.
        throw new System.InvalidOperationException("vector<CFirmwareVersion*> too long");
    }

    internal static void UninitializedFillFirmwareVersionPointers(CFirmwareVersion** _First, uint _Count, CFirmwareVersion** _Val, std.FirmwareVersionAllocator* _Al)
    {
        // Firmware vectors use their own tag helper, GetFirmwareScalarPtrIteratorTag, built from
        // the start pointer alone.
        FillFirmwareVersions(_First, _Count, _Val, _Al, GetFirmwareScalarPtrIteratorTag(&_First, &_First), new std._Range_checked_iterator_tag());
    }

    internal static void DestroyFirmwareVersionPointers(CFirmwareVersion** _First, CFirmwareVersion** _Last, std.FirmwareVersionAllocator* _Al)
    {
        // Forwards [_First, _Last) and the allocator, with a tag built from both ends.
        DeallocateFirmwareVersionRange(_First, _Last, _Al, GetFirmwareScalarPtrIteratorTag(&_First, &_Last));
    }

    internal static CFirmwareVersion** AllocateFirmwareVersionPointers(uint _Count, int typeHint)
    {
        // 1073741823 is 0x3FFFFFFF; times 4 that is 4294967292, the largest slot total whose byte
        // size still fits in a uint.
        if (_Count > 1073741823)
        {
            ThrowFirmwareVersionVectorTooLong();
        }

        // Byte count is _Count times the fixed 4-byte slot width.
        return (CFirmwareVersion**)@new(_Count * 4);
    }

    internal static CFirmwareVersion** UninitializedMoveFirmwareVersionPointers(CFirmwareVersion** _First, CFirmwareVersion** _Last, CFirmwareVersion** _Dest, std.FirmwareVersionAllocator* _Al)
    {
        // The move tag comes from the destination pointer alone.
        return UninitializedMoveFirmwareVersions(_First, _Last, _Dest, _Al, GetFirmwareUndefinedMoveTag(&_Dest), new std._Range_checked_iterator_tag());
    }

    internal static void FillFirmwareVersionPointers(CFirmwareVersion** _First, uint _Count, CFirmwareVersion** _Val)
    {
        // Fills existing slots; no allocator is passed.
        FillNFirmwareVersions(_First, _Count, _Val, new std._Range_checked_iterator_tag());
    }

    internal static CFirmwareVersion** CopyFirmwareVersionPointersToAllocated(CFirmwareVersion** _First, CFirmwareVersion** _Last, CFirmwareVersion** _Dest, std.FirmwareVersionAllocator* _Al)
    {
        // This copy forwards to CopyFirmwareVersions, whereas the device-connection copy forwards
        // to a move helper.
        return CopyFirmwareVersions(_First, _Last, _Dest, _Al, GetFirmwareScalarPtrIteratorTag(&_First, &_Dest), new std._Range_checked_iterator_tag());
    }

    internal static CSettingsFile** GetSettingsFileElement(std.SettingsFileVector* e, uint _Pos)
    {
        // Size comes from GetVectorSize. An index at or past it is reported before the address is
        // formed.
        if (GetVectorSize(e) <= _Pos)
        {
            _invalid_parameter_noinfo();
        }

        // Typed pointer arithmetic scales _Pos by sizeof(CSettingsFile*). With 4-byte pointers
        // this gives the same address as the byte arithmetic of the getters above.
        return *(CSettingsFile***)((sbyte*)e + 12) + _Pos;
    }

    internal static void DisposeSettingsFileVectorBase(std.SettingsFileVectorBase* e)
    {
        // Storage is released through FreeVectorStorage on the same address viewed as the full
        // vector.
        FreeVectorStorage((std.SettingsFileVector*)e);
    }

    internal static void ThrowSettingsFileVectorTooLong()
    {
        // Message names the settings-file vector.
        throw new System.InvalidOperationException("vector<CSettingsFile*> too long");
    }

    internal static void UninitializedFillSettingsFiles(CSettingsFile** _First, uint _Count, CSettingsFile** _Val, SettingsFileAllocator* _Al)
    {
        // The tag is built from the start pointer alone and passed with a default range-checked
        // tag.
        FillRangeValues(_First, _Count, _Val, _Al, GetScalarPtrTag(&_First, &_First), default(std._Range_checked_iterator_tag));
    }

    internal static void DestroySettingsFilePointers(CSettingsFile** _First, CSettingsFile** _Last, SettingsFileAllocator* _Al)
    {
        // Forwards [_First, _Last) and the allocator to DeallocateRangeNoOp, with a tag from both
        // ends.
        DeallocateRangeNoOp(_First, _Last, _Al, GetScalarPtrTag(&_First, &_Last));
    }

    internal static CSettingsFile** AllocateSettingsFilePointers(uint _Count, int typeHint)
    {
        // Above 0x3fffffff slots the byte size would wrap in 32 bits.
        if (0x3fffffffU < _Count)
        {
            ThrowSettingsFileVectorTooLong();
        }

        // The slot width comes from sizeof of the pointer type rather than a literal 4, so the
        // byte count follows the process pointer size.
        return (CSettingsFile**)@new(_Count * (uint)sizeof(CSettingsFile*));
    }

    internal static CSettingsFile** UninitializedCopySettingsFiles(CSettingsFile** _First, CSettingsFile** _Last, CSettingsFile** _Dest, SettingsFileAllocator* _Al)
    {
        // Despite the name, this forwards to the move helper MoveRangeToAllocated with a
        // destination-only tag.
        return MoveRangeToAllocated(_First, _Last, _Dest, _Al, GetUndefinedMoveTag(&_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static void FillSettingsFilesUnchecked(CSettingsFile** _First, uint _Count, CSettingsFile** _Val)
    {
        // Writes _Count copies into existing slots without an allocator.
        FillRangeCount(_First, _Count, _Val, default(std._Range_checked_iterator_tag));
    }

    internal static CSettingsFile** CopySettingsFilesToAllocated(CSettingsFile** _First, CSettingsFile** _Last, CSettingsFile** _Dest, SettingsFileAllocator* _Al)
    {
        // Returns CopyRangeToDestination's result, with a tag built from the source start and the
        // destination.
        return CopyRangeToDestination(_First, _Last, _Dest, _Al, GetScalarPtrTag(&_First, &_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static CModuleInformation** GetModuleInformationElement(std.ModuleInformationVector* e, uint _Pos)
    {
        // An index at or past the module-information count is reported.
        if (GetModuleInformationVectorSize(e) <= _Pos)
        {
            _invalid_parameter_noinfo();
        }

        // First pointer at offset 12 plus _Pos elements; _Pos 1 lands one pointer past the first
        // slot.
        return *(CModuleInformation***)((sbyte*)e + 12) + _Pos;
    }

    internal static void DisposeModuleVectorBase(std.ModuleInformationVectorBase* e)
    {
        // Frees the storage through FreeModuleVectorStorage on the full-vector view of the same
        // address.
        FreeModuleVectorStorage((std.ModuleInformationVector*)e);
    }

    internal static void ThrowModuleVectorTooLong()
    {
        // Message names the module-information vector.
        throw new System.InvalidOperationException("vector<CModuleInformation*> too long");
    }

    internal static void UninitializedFillModuleInformation(CModuleInformation** _First, uint _Count, CModuleInformation** _Val, ModuleInformationAllocator* _Al)
    {
        // The tag is built from the start pointer alone.
        FillModuleRangeValues(_First, _Count, _Val, _Al, GetModuleScalarPtrTag(&_First, &_First), default(std._Range_checked_iterator_tag));
    }

    internal static void DestroyModuleInformationPointers(CModuleInformation** _First, CModuleInformation** _Last, ModuleInformationAllocator* _Al)
    {
        // Forwards [_First, _Last) and the allocator to ReleaseModuleRange, with a tag from both
        // ends.
        ReleaseModuleRange(_First, _Last, _Al, GetModuleScalarPtrTag(&_First, &_Last));
    }

    internal static CModuleInformation** AllocateModuleInformationPointers(uint _Count, int typeHint)
    {
        // Same 0x3fffffff slot limit as the other pointer vectors.
        if (0x3fffffffU < _Count)
        {
            ThrowModuleVectorTooLong();
        }

        // Byte size follows sizeof(CModuleInformation*).
        return (CModuleInformation**)@new(_Count * (uint)sizeof(CModuleInformation*));
    }

    internal static CModuleInformation** UninitializedCopyModuleInformation(CModuleInformation** _First, CModuleInformation** _Last, CModuleInformation** _Dest, ModuleInformationAllocator* _Al)
    {
        // Moves into new slots through MoveModuleRangeToAllocated, with a destination-only tag.
        return MoveModuleRangeToAllocated(_First, _Last, _Dest, _Al, GetModuleUndefinedMoveTag(&_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static void FillModuleInformationUnchecked(CModuleInformation** _First, uint _Count, CModuleInformation** _Val)
    {
        // Fills existing slots without an allocator.
        FillModuleRangeCount(_First, _Count, _Val, default(std._Range_checked_iterator_tag));
    }

    internal static CModuleInformation** CopyModuleInformationToAllocated(CModuleInformation** _First, CModuleInformation** _Last, CModuleInformation** _Dest, ModuleInformationAllocator* _Al)
    {
        // Returns MoveModuleInfoPointers' result, with a tag from the source start and the
        // destination.
        return MoveModuleInfoPointers(_First, _Last, _Dest, _Al, GetModuleScalarPtrTag(&_First, &_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static CPartialBackupOption** GetPartialBackupOptionElement(std.PartialBackupOptionVector* e, uint _Pos)
    {
        // An index at or past GetOptionListSize is reported.
        if (GetOptionListSize(e) <= _Pos)
        {
            _invalid_parameter_noinfo();
        }

        // Byte-based base address plus typed scaling of _Pos by the pointer size.
        return *(CPartialBackupOption***)((byte*)e + 12) + _Pos;
    }

    internal static void DisposePartialBackupOptionVectorBase(std.PartialBackupOptionVectorBase* e)
    {
        // Storage goes to ReleaseOptionList on the full-vector view.
        ReleaseOptionList((std.PartialBackupOptionVector*)e);
    }

    internal static void ThrowPartialBackupOptionVectorTooLong()
    {
        // Message names the partial-backup-option vector.
        throw new System.InvalidOperationException("vector<CPartialBackupOption*> too long");
    }

    internal static void UninitializedFillPartialBackupOptions(CPartialBackupOption** _First, uint _Count, CPartialBackupOption** _Val, PartialBackupOptionAllocator* _Al)
    {
        // The tag comes from ScalarIteratorTag over the start pointer alone.
        FillOptionRange(_First, _Count, _Val, _Al, ScalarIteratorTag(&_First, &_First), default(std._Range_checked_iterator_tag));
    }

    internal static void DisposeOptionRange(CPartialBackupOption** _First, CPartialBackupOption** _Last, PartialBackupOptionAllocator* _Al)
    {
        // With four arguments this resolves to the four-parameter DisposeOptionRange overload, not
        // to this three-parameter method.
        DisposeOptionRange(_First, _Last, _Al, ScalarIteratorTag(&_First, &_Last));
    }

    internal static CPartialBackupOption** AllocatePartialBackupOptionPointers(uint _Count, CPartialBackupOption** typeHint)
    {
        // Above 0x3fffffff slots the byte size would wrap in 32 bits.
        if (_Count > 1073741823u)
        {
            // Always throws, so @new only sees counts within the limit.
            ThrowPartialBackupOptionVectorTooLong();
        }

        // Byte size follows sizeof(CPartialBackupOption*).
        return (CPartialBackupOption**)@new(_Count * (uint)sizeof(CPartialBackupOption*));
    }

    internal static CPartialBackupOption** UninitializedMovePartialBackupOptions(CPartialBackupOption** _First, CPartialBackupOption** _Last, CPartialBackupOption** _Dest, PartialBackupOptionAllocator* _Al)
    {
        // Destination-only tag from UndefinedMoveTag.
        return MoveOptionRangeAllocated(_First, _Last, _Dest, _Al, UndefinedMoveTag(&_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static void FillPartialBackupOptions(CPartialBackupOption** _First, uint _Count, CPartialBackupOption** _Val)
    {
        // Fills existing slots without an allocator.
        FillOptionRangeCount(_First, _Count, _Val, default(std._Range_checked_iterator_tag));
    }

    internal static CPartialBackupOption** CopyPartialBackupOptionsToAllocated(CPartialBackupOption** _First, CPartialBackupOption** _Last, CPartialBackupOption** _Dest, PartialBackupOptionAllocator* _Al)
    {
        // Returns MoveOptionRangeForward's result, with a tag from the source start and the
        // destination.
        return MoveOptionRangeForward(_First, _Last, _Dest, _Al, ScalarIteratorTag(&_First, &_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static CPhoneModelInformation** GetPhoneModelElement(std.PhoneModelInformationVector* e, uint _Pos)
    {
        // An index at or past GetPhoneModelListSize is reported.
        if (GetPhoneModelListSize(e) <= _Pos)
        {
            _invalid_parameter_noinfo();
        }

        // Offset-12 first pointer plus _Pos typed slots.
        return *(CPhoneModelInformation***)((byte*)e + 12) + _Pos;
    }

    internal static void DisposePhoneModelVectorBase(std.PhoneModelInformationVectorBase* e)
    {
        // Storage goes to ReleasePhoneModelList on the full-vector view.
        ReleasePhoneModelList((std.PhoneModelInformationVector*)e);
    }

    internal static void ThrowPhoneModelVectorTooLong()
    {
        // Message names the phone-model vector.
        throw new System.InvalidOperationException("vector<CPhoneModelInformation*> too long");
    }

    internal static void UninitializedFillPhoneModels(CPhoneModelInformation** _First, uint _Count, CPhoneModelInformation** _Val, PhoneModelInformationAllocator* _Al)
    {
        // The tag comes from MakeScalarPtrTag over the start pointer alone.
        FillElements(_First, _Count, _Val, _Al, MakeScalarPtrTag(&_First, &_First), default(std._Range_checked_iterator_tag));
    }

    internal static void DeallocateRange(CPhoneModelInformation** _First, CPhoneModelInformation** _Last, PhoneModelInformationAllocator* _Al)
    {
        // The four-argument call resolves to the DeallocateRange overload that takes a tag, not to
        // this method.
        DeallocateRange(_First, _Last, _Al, MakeScalarPtrTag(&_First, &_Last));
    }

    internal static CPhoneModelInformation** AllocatePhoneModelPointers(uint _Count, CPhoneModelInformation** typeHint)
    {
        // Same 0x3FFFFFFF slot limit.
        if (_Count > 1073741823u)
        {
            ThrowPhoneModelVectorTooLong();
        }

        // Byte size follows sizeof(CPhoneModelInformation*).
        return (CPhoneModelInformation**)@new(_Count * (uint)sizeof(CPhoneModelInformation*));
    }

    internal static CPhoneModelInformation** UninitializedMovePhoneModels(CPhoneModelInformation** _First, CPhoneModelInformation** _Last, CPhoneModelInformation** _Dest, PhoneModelInformationAllocator* _Al)
    {
        // Destination-only tag from UndefinedMoveTagFor.
        return MoveUninitializedRange(_First, _Last, _Dest, _Al, UndefinedMoveTagFor(&_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static void FillPhoneModels(CPhoneModelInformation** _First, uint _Count, CPhoneModelInformation** _Val)
    {
        // Fills existing slots without an allocator.
        FillCount(_First, _Count, _Val, default(std._Range_checked_iterator_tag));
    }

    internal static CPhoneModelInformation** UninitializedCopyPhoneModels(CPhoneModelInformation** _First, CPhoneModelInformation** _Last, CPhoneModelInformation** _Dest, PhoneModelInformationAllocator* _Al)
    {
        // Returns CopyRangeUnsigned's result, with a tag from the source start and the
        // destination.
        return CopyRangeUnsigned(_First, _Last, _Dest, _Al, MakeScalarPtrTag(&_First, &_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static void TidyContainer(std.OmsiStringVectorBase* e)
    {
        // Releases the string vector's storage on the full-vector view.
        ReleaseStorage((std.OmsiStringVector*)e);
    }

    internal static void ThrowLengthError()
    {
        // Message names the string vector.
        throw new System.InvalidOperationException("vector<COmsiString*> too long");
    }

    internal static void UninitializedFillStrings(COmsiString** _First, uint _Count, COmsiString** _Val, std.OmsiStringAllocator* _Al)
    {
        // The tag comes from MakeStringScalarPtrTag over the start pointer alone.
        FillStringElements(_First, _Count, _Val, _Al, MakeStringScalarPtrTag(&_First, &_First), default(std._Range_checked_iterator_tag));
    }

    internal static void DeallocateStringRange(COmsiString** _First, COmsiString** _Last, std.OmsiStringAllocator* _Al)
    {
        // The four-argument call resolves to the DeallocateStringRange overload that takes a tag.
        DeallocateStringRange(_First, _Last, _Al, MakeStringScalarPtrTag(&_First, &_Last));
    }

    internal static COmsiString** AllocateStrings(uint _Count, int typeHint)
    {
        // Above 0x3FFFFFFF slots the byte size would wrap in 32 bits.
        if (_Count > 1073741823u)
        {
            // Always throws, so @new only sees counts within the limit.
            ThrowLengthError();
        }

        // Fixed 4-byte slots: 1073741823 slots need 4294967292 bytes.
        return (COmsiString**)@new(_Count * 4u);
    }

    internal static COmsiString** CopyStringsUninitialized(COmsiString** _First, COmsiString** _Last, COmsiString** _Dest, std.OmsiStringAllocator* _Al)
    {
        // Despite the name, this moves through MoveStringRange with a destination-only tag.
        return MoveStringRange(_First, _Last, _Dest, _Al, UndefinedMoveTagMirror(&_Dest), default(std._Range_checked_iterator_tag));
    }

    internal static void FillStrings(COmsiString** _First, uint _Count, COmsiString** _Val)
    {
        // Fills existing slots without an allocator.
        FillStringCount(_First, _Count, _Val, default(std._Range_checked_iterator_tag));
    }

    internal static COmsiString** UninitializedCopyStrings(COmsiString** _First, COmsiString** _Last, COmsiString** _Dest, std.OmsiStringAllocator* _Al)
    {
        // Returns CopyStringRangeUnsigned's result, with a tag from the source start and the
        // destination.
        return CopyStringRangeUnsigned(_First, _Last, _Dest, _Al, MakeStringScalarPtrTag(&_First, &_Dest), default(std._Range_checked_iterator_tag));
    }
}
