/*
 * Reads and writes support flags kept as 32-bit integers at fixed byte offsets in a
 * function-support record. It returns settings files and module-information entries by index, and
 * compares version strings with strcmp. Most of the code is two parallel sets of helpers, one for
 * vectors of settings-file pointers and one for vectors of module-information pointers. Each
 * vector keeps its begin, used-end and storage-end pointers at offsets 12, 16 and 20, and an
 * allocator helper at offset 8. Checked iterators hold their current slot at offset 4 and are
 * bound to their vector when built, and misuse is reported through _invalid_parameter_noinfo
 * before a dereference, step or comparison. Storage is reserved once by capacity, filled or copied
 * with memmove_s, and freed by destroying the used range and then deleting the buffer.
 */
using System.Runtime.InteropServices;
using std;

internal unsafe partial class Module1
{
    // Setters
    internal static void SetUsageSupported(CFunctionSupport* e, int bUsageSupported)
    {
        *(int*)((sbyte*)e + 4) = bUsageSupported;
    }

    /// <summary>
    /// The flags sit four bytes apart, from offset 4 (usage) to offset 24 (self-test), and these
    /// accessors never touch offsets 0 to 3. The int is stored exactly as given, so a nonzero value
    /// such as 2 reads back as 2, not 1.
    /// </summary>
    internal static void SetBackupSupported(CFunctionSupport* e, int bBackupSupported)
    {
        *(int*)((sbyte*)e + 8) = bBackupSupported;
    }

    internal static void SetPartialBackupSupported(CFunctionSupport* e, int bPartialBackupSupported)
    {
        *(int*)((sbyte*)e + 12) = bPartialBackupSupported;
    }

    internal static void SetRecoverySupported(CFunctionSupport* e, int bRecoverySupported)
    {
        *(int*)((sbyte*)e + 16) = bRecoverySupported;
    }

    internal static void SetSettingsSupported(CFunctionSupport* e, int bSettingsSupported)
    {
        *(int*)((sbyte*)e + 20) = bSettingsSupported;
    }

    internal static void SetSelfTestSupported(CFunctionSupport* e, int bSelfTestSupported)
    {
        *(int*)((sbyte*)e + 24) = bSelfTestSupported;
    }

    // Getters
    internal static int GetUsageSupported(CFunctionSupport* e)
    {
       // Reads offset 4, the slot SetUsageSupported writes. Each getter below mirrors its setter's
       // offset, so moving a flag means changing both methods.
       return *(int*)((sbyte*)e + 4);
    }

    internal static int GetBackupSupported(CFunctionSupport* e)
    {
       return *(int*)((sbyte*)e + 8);
    }

    internal static int GetPartialBackupSupported(CFunctionSupport* e)
    {
       return *(int*)((sbyte*)e + 12);
    }

    internal static int GetRecoverySupported(CFunctionSupport* e)
    {
       return *(int*)((sbyte*)e + 16);
    }

    internal static int GetSettingsSupported(CFunctionSupport* e)
    {
       return *(int*)((sbyte*)e + 20);
    }

    internal static int GetSelfTestSupported(CFunctionSupport* e)
    {
       // Offset 24 is the highest flag read, so the record must span at least 28 bytes for these
       // accessors to stay inside it.
       return *(int*)((sbyte*)e + 24);
    }

    internal static CFirmwareVersion** CopyFirmwareVersions(
                       CFirmwareVersion** _First, 
                       CFirmwareVersion** _Last, 
                       CFirmwareVersion** _Dest, 
                       FirmwareVersionAllocator* allocator,
                       std._Scalar_ptr_iterator_tag pointerCategory,
                       std._Range_checked_iterator_tag rangeChecked)
    {
        // Pointer subtraction yields a count of elements, not bytes: with _First at slot 2 and
        // _Last at slot 6, _Diff is 4.
        uint _Diff = (uint)(_Last - _First);
        // The end of the destination is computed before the copy, so the caller gets it even when
        // nothing is copied and _Dest comes back unchanged.
        CFirmwareVersion** _Result = _Dest + _Diff;
        if (0U < _Diff)
        {
            // memmove_s takes byte counts, so the element count is multiplied by the pointer size;
            // 4 elements of 4-byte pointers move 16 bytes. Overlapping ranges are handled. The
            // destination size passed equals the source size, so the caller must guarantee room
            // for _Diff pointers at _Dest.
            memmove_s(_Dest, (uint)(_Diff * sizeof(CFirmwareVersion*)), _First, (uint)(_Diff * sizeof(CFirmwareVersion*)));
        }

        return _Result;
    }

    internal static void* ReleaseSettingsFile(CSettingsFile* e, uint p)
    {
        // Members are always torn down. Only bit 0 of p decides whether the object's own memory is
        // also deleted: p = 1 deletes it, p = 0 or 2 leaves the storage to its owner.
        DestroySettingsFileMembers(e);
        if ((p & 1) != 0)
        {
            delete(e);
        }

        // Returns e whether or not it was deleted. After deletion the value is only an address and
        // must not be dereferenced.
        return e;
    }

    internal static ISettingsFile* GetSettingsFileAt(CManufacturerDataHandler* e, uint nIndex)
    {
        // The index is checked against the used element count, so with three files index 2 returns
        // the third and index 3 returns null. The handler pointer is read directly as the vector,
        // so the vector must start at offset 0 of the handler.
        return nIndex >= 0 && GetVectorSize((std.SettingsFileVector*)e) > nIndex ? (ISettingsFile*)*GetSettingsFileElement((std.SettingsFileVector*)e, nIndex) : null;
    }

    internal static uint GetSettingsFileCount(CManufacturerDataHandler* e)
    {
        // Reports the used size of the vector at the start of the handler, not its capacity.
        return GetVectorSize((std.SettingsFileVector*)e);
    }

    internal static void CompareVersionStrings(CManufacturerDataHandler* e, sbyte* version1, sbyte* version2, int* result)
    {
        // strcmp compares byte by byte up to the first difference, and only the sign of its result
        // is kept, mapped to -1, 0 or 1. For "2.0" against "1.5" the first bytes already differ,
        // '2' above '1', so result becomes 1.
        if (strcmp(version1, version2) < 0)
        {
            *result = -1;
        }

        // The three tests exclude one another, so exactly one assigns result. The strings are
        // compared again on each test, so they must not change during the call.
        if (strcmp(version1, version2) == 0)
        {
            *result = 0;
        }
 
        if (strcmp(version1, version2) > 0)
        {
            *result = 1;
        }
    }

    internal static std.SettingsFileIterator* MakeBeginVectorIterator(std.SettingsFileVector* e, std.SettingsFileIterator* p)
    {
        // The begin iterator starts at the buffer start (offset 12), and the vector itself is
        // passed as owning container so later checks can bound the iterator by it.
        MakeVectorIterator(p, *(CSettingsFile***)((sbyte*)e + 12), (std._Container_base_aux*)e);
        return p;
    }

    internal static std.SettingsFileIterator* MakeEndVectorIterator(std.SettingsFileVector* e, std.SettingsFileIterator* p)
    {
        // The end iterator points one past the last used element (offset 16), not at the end of
        // storage, so walking begin to end visits only filled slots.
        MakeVectorIterator(p, *(CSettingsFile***)((sbyte*)e + 16), (std._Container_base_aux*)e);
        return p;
    }

    internal static uint GetVectorSize(std.SettingsFileVector* e)
    {
        // Size is used-end minus begin in elements. For a vector never reserved both are null, so
        // the size is 0.
        return (uint)(*(CSettingsFile***)((sbyte*)e + 16) - *(CSettingsFile***)((sbyte*)e + 12));
    }

    internal static CSettingsFile** GetIteratorValue(std.SettingsFileIterator* e)
    {
        // Delegates to the const iterator's checked dereference, so mutable iterators get the same
        // validity and bound checks.
        return DereferenceSettingsIterator((std.SettingsFileConstIterator*)e);
    }

    internal static std.SettingsFileIterator* IncrementVectorIterator(std.SettingsFileIterator* e)
    {
        // Steps through the checked const increment and returns the same iterator, so a call can
        // be used in a loop condition.
        IncrementSettingsIterator((std.SettingsFileConstIterator*)e);
        return e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IteratorNotEquals(std.SettingsFileConstIterator* e, std.SettingsFileConstIterator* _Right)
    {
        // Built on IteratorEquals, so iterators that cannot be compared raise the same report
        // here.
        return !IteratorEquals(e, _Right);
    }

    internal static void DisposeVector(std.SettingsFileVectorHolder* e)
    {
        DisposeSettingsFileVectorBase((std.SettingsFileVectorBase*)e);
    }

    internal static uint GetVectorCapacity(std.SettingsFileVector* e)
    {
        // Capacity counts allocated slots from begin to storage end (offset 20); a null begin
        // means no buffer and yields 0. After reserving 8 and filling 3, capacity is 8 and size is
        // 3.
        return *(CSettingsFile***)((sbyte*)e + 12) == null ? 0U : (uint)(*(CSettingsFile***)((sbyte*)e + 20) - *(CSettingsFile***)((sbyte*)e + 12));
    }

    internal static std.SettingsFileConstIterator* MakeBeginIterator(std.SettingsFileVector* e, std.SettingsFileConstIterator* p)
    {
        // Builds a const begin iterator with the same bounds checks as the mutable one.
        InitializeIterator(p, *(CSettingsFile***)((sbyte*)e + 12), (std._Container_base_aux*)e);
        return p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ReserveVector(std.SettingsFileVector* e, uint _Capacity)
    {
        *(CSettingsFile***)((sbyte*)e + 12) = null;
        *(CSettingsFile***)((sbyte*)e + 16) = null;
        *(CSettingsFile***)((sbyte*)e + 20) = null;

        // The three pointers are cleared first, so a zero request leaves a valid empty vector and
        // returns false to say no buffer was made. Old pointers are overwritten without being
        // freed, so the vector must own no buffer when this is called.
        if (0U == _Capacity)
        {
            return false;
        }
        else
        {
            // A request above the element limit from GetMaxSize goes to
            // ThrowSettingsFileVectorTooLong instead of allocating.
            if (GetMaxSize(e) < _Capacity)
            {
                ThrowSettingsFileVectorTooLong();
            }
            else
            {
                *(CSettingsFile***)((sbyte*)e + 12) = AllocateBuffer((SettingsFileAllocator*)((sbyte*)e + 8), _Capacity);
                *(CSettingsFile***)((sbyte*)e + 16) = *(CSettingsFile***)((sbyte*)e + 12);
                *(CSettingsFile***)((sbyte*)e + 20) = *(CSettingsFile***)((sbyte*)e + 12) + _Capacity;
            }
            // On success begin and used-end both point at the new buffer and storage-end sits
            // _Capacity slots further on, so reserving 5 gives size 0 and capacity 5.
            return true;
        }
    }

    internal static void FreeVectorStorage(std.SettingsFileVector* e)
    {
        // A null begin means no buffer exists, so nothing is destroyed or deleted, but the
        // pointers are still nulled below.
        if (null != *(CSettingsFile***)((sbyte*)e + 12))
        {
            // Only the used range from begin to used-end is destroyed, since slots after it were
            // never filled. The buffer is then released with its full slot count from begin to
            // storage-end.
            DestroyRange(e, *(CSettingsFile***)((sbyte*)e + 12), *(CSettingsFile***)((sbyte*)e + 16));
            DeallocateBuffer((SettingsFileAllocator*)((sbyte*)e + 8), *(CSettingsFile***)((sbyte*)e + 12), (uint)(*(CSettingsFile***)((sbyte*)e + 20) - *(CSettingsFile***)((sbyte*)e + 12)));
        }

        *(CSettingsFile***)((sbyte*)e + 12) = *(CSettingsFile***)((sbyte*)e + 16) = *(CSettingsFile***)((sbyte*)e + 20) = null;
    } 

    internal static CSettingsFile** FillVectorRange(std.SettingsFileVector* e, CSettingsFile** _Ptr, uint _Count, CSettingsFile** _Val)
    {
        // Fills _Count slots from _Ptr with the pointer at _Val without reading what was there.
        // The return is the first slot after the run: filling 3 from slot 4 returns slot 7.
        UninitializedFillSettingsFiles(_Ptr, _Count, _Val, (SettingsFileAllocator*)((sbyte*)e + 8));
        return _Ptr + _Count;
    }

    internal static SettingsFileAllocator* GetAllocator(SettingsFileAllocator* e)
    {
        // Returns e unchanged.
        return e;
    }

    internal static SettingsFileAllocator* SetAllocator(SettingsFileAllocator* e, SettingsFileAllocator* p)
    {
        // Returns e unchanged; p is not read.
        return e;
    }

    internal static std.SettingsFileIterator* MakeVectorIterator(std.SettingsFileIterator* e, CSettingsFile** _Ptr, std._Container_base_aux* _Pvector)
    {
        // Mutable and const iterators share one layout, so construction is delegated after a cast.
        InitializeIterator((std.SettingsFileConstIterator*)e, _Ptr, _Pvector);
        return e;
    }

    internal static CSettingsFile** DereferenceSettingsIterator(std.SettingsFileConstIterator* e)
    {
        // Every dereference first requires the iterator to pass IteratorIsValid; a failure is
        // reported through _invalid_parameter_noinfo.
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // An iterator at or after its vector's used-end (offset 16 of the container) cannot be
        // dereferenced. Addresses are compared as unsigned 32-bit values.
        if ((uint)*(CSettingsFile***)((sbyte*)e + 4) >= (uint)*(CSettingsFile***)((sbyte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 16))
        {
            _invalid_parameter_noinfo();
        }

        // Returns the address of the slot, not the stored pointer, so the caller can read or
        // overwrite the element.
        return *(CSettingsFile***)((sbyte*)e + 4);
    }

    internal static std.SettingsFileConstIterator* IncrementSettingsIterator(std.SettingsFileConstIterator* e)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // Stepping is refused at used-end, so moving from the last element onto end is allowed but
        // incrementing end is reported.
        if ((uint)*(CSettingsFile***)((sbyte*)e + 4) >= (uint)*(CSettingsFile***)((sbyte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 16))
        {
            _invalid_parameter_noinfo();
        }

        *(CSettingsFile***)((sbyte*)e + 4) = *(CSettingsFile***)((sbyte*)e + 4) + 1;
        return e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IteratorEquals(std.SettingsFileConstIterator* e, std.SettingsFileConstIterator* _Right)
    {
        // Comparison requires e to be valid and the two iterators to pass the base-level
        // IteratorEquals overload. Only then are their slot pointers compared.
        if ((!IteratorIsValid((std._Iterator_base_aux*)e)) || (!IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right)))
        {
            _invalid_parameter_noinfo();
        }

        return *(CSettingsFile***)((sbyte*)e + 4) == *(CSettingsFile***)((sbyte*)_Right + 4);
    }

    internal static uint GetMaxSize(std.SettingsFileVector* e)
    {
        // The size limit comes from the allocator helper at offset 8 of the vector.
        return GetMaxVectorSize((SettingsFileAllocator*)((sbyte*)e + 8));
    }

    internal static void DestroyRange(std.SettingsFileVector* e, CSettingsFile** _First, CSettingsFile** _Last)
    {
        // Destruction of the pointer range is handed on with the vector's allocator helper.
        DestroySettingsFilePointers(_First, _Last, (SettingsFileAllocator*)((sbyte*)e + 8));
    }

    internal static void DeallocateBuffer(SettingsFileAllocator* e, CSettingsFile** _Ptr, uint count)
    {
        // The slot count is not read; the whole block is released with delete.
        delete(_Ptr);
    }

    internal static CSettingsFile** AllocateBuffer(SettingsFileAllocator* e, uint _Count)
    {
        // The 0 is passed on to AllocateSettingsFilePointers as given.
        return AllocateSettingsFilePointers(_Count, 0);
    }

    internal static std.SettingsFileConstIterator* InitializeIterator(std.SettingsFileConstIterator* e, CSettingsFile** _Ptr, std._Container_base_aux* _Pvector)
    {
        // Base initialisation runs first, through InitializeDebugIterator and
        // InitializeIteratorCore down to InitIteratorBase.
        InitializeDebugIterator((std.SettingsFileRanitBase*)e);
        // The target must lie between begin and used-end of the given vector, used-end included so
        // an end iterator can be built. A null vector or a pointer outside that span is reported;
        // for 4 elements, slots 0 through 4 pass.
        if (_Pvector == null ||
            (uint)*(CSettingsFile***)((sbyte*)_Pvector + 16) < (uint)(_Ptr) ||
            (uint)(_Ptr) < (uint)*(CSettingsFile***)((sbyte*)_Pvector + 12))
        {
            _invalid_parameter_noinfo();
        }

        // The slot pointer is stored after binding, at offset 4, where every other iterator helper
        // reads it.
        BindIteratorToContainer((std._Iterator_base_aux*)e, _Pvector);
        *(CSettingsFile***)((sbyte*)e + 4) = _Ptr;
        return e;
    }

    internal static std.SettingsFileConstIterator* AdvanceIterator(std.SettingsFileConstIterator* e, int _Off)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // The new position is checked before moving, against begin and used-end inclusive. With 4
        // elements and the iterator at slot 1, an offset of 3 reaches end and passes, 4 is
        // reported, and -2 is reported for going before begin.
        if ((uint)(*(CSettingsFile***)((sbyte*)e + 4) + _Off) > (uint)*(CSettingsFile***)((sbyte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 16) ||
            (uint)(*(CSettingsFile***)((sbyte*)e + 4) + _Off) < (uint)*(CSettingsFile***)((sbyte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 12))
        {
            _invalid_parameter_noinfo();
        }

        *(CSettingsFile***)((sbyte*)e + 4) = *(CSettingsFile***)((sbyte*)e + 4) + _Off;
        return e;
    }

    internal static int IteratorDistance(std.SettingsFileConstIterator* e, std.SettingsFileConstIterator* _Right)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e) ||
            !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        // Returns e minus _Right in elements, so it is negative when e is earlier: slots 5 and 2
        // give 3, swapped they give -3.
        return (int)(*(CSettingsFile***)((sbyte*)e + 4) - *(CSettingsFile***)((sbyte*)_Right + 4));
    }

    internal static std.SettingsFileRanitBase* InitializeDebugIterator(std.SettingsFileRanitBase* e)
    {
       InitializeIteratorCore((std.SettingsFileIteratorCore*)e);
       return e;
    }

    internal static std.SettingsFileIteratorCore* InitializeIteratorCore(std.SettingsFileIteratorCore* e)
    {
       InitIteratorBase((std._Iterator_base_aux*)e);
       return e;
    }

    internal static uint GetMaxVectorSize(SettingsFileAllocator* e)
    {
       // The element limit is fixed at 0x3fffffff. Since that is nonzero the fallback to 1 is
       // never taken, and the helper argument is not read.
       uint _Count = 0x3fffffffU;
       return 0U < _Count ? _Count : 1U;
    }
    
    internal static std.SettingsFileIterator* OffsetVectorIterator(std.SettingsFileIterator* e, int _Off)
    {
        // Moves in place through the checked advance and returns the same iterator.
        AdvanceIterator((std.SettingsFileConstIterator*)e, _Off);
        return e;
    }

    internal static CSettingsFile** CopyRangeToAllocated(std.SettingsFileVector* e, CSettingsFile** _First, CSettingsFile** _Last, CSettingsFile** _Ptr)
    {
        // Copies into slots that hold no elements yet, using the vector's allocator helper at
        // offset 8.
        return UninitializedCopySettingsFiles(_First, _Last, _Ptr, (SettingsFileAllocator*)((sbyte*)e + 8));
    }

    internal static AllocatorTag* GetAllocatorReference(AllocatorTag* e, SettingsFileAllocator* p)
    {
        return e;
    }

    internal static CSettingsFile** GetIteratorPointer(CSettingsFile*** _It)
    {
        std._Unchanged_checked_iterator_base_type_tag p = default(std._Unchanged_checked_iterator_base_type_tag);
        // Unwraps an iterator slot to its raw pointer. The default tag value carries no data; it
        // only selects the unchecked overload.
        return GetIteratorPointerUnchecked(_It, p);
    }

    internal static std.random_access_iterator_tag* GetRandomAccessTag
                  (std.random_access_iterator_tag* e, 
                   CSettingsFile*** p, CSettingsFile*** s)
    {
        // Returns the tag pointer it was given; the iterator arguments are not read.
        return e;
    }

    internal static std._Scalar_ptr_iterator_tag GetScalarPtrTag
                  (CSettingsFile*** e, CSettingsFile*** p)
    {
        std._Scalar_ptr_iterator_tag t = default(std._Scalar_ptr_iterator_tag);
        // Returns a default tag that only chooses the plain-pointer path in overloads taking it.
        return t;
    }

    internal static CSettingsFile** MoveRangeForward
                  (CSettingsFile** _First, 
                   CSettingsFile** _Last, 
                   CSettingsFile** _Dest, 
                   std.random_access_iterator_tag iteratorCategory,
                   std._Scalar_ptr_iterator_tag pointerCategory,
                   std._Range_checked_iterator_tag rangeChecked )
    {
        // The count is a signed int, so a range with _Last before _First gives a negative count
        // and copies nothing.
        int _Diff = (int)(_Last - _First);
        if (0 < _Diff)
        {
            memmove_s(_Dest, (uint)(_Diff * sizeof(CSettingsFile*)), _First, (uint)(_Diff * sizeof(CSettingsFile*)));
        }

        // Returns the end of the written range: copying 3 pointers to slot 10 returns slot 13.
        return _Dest + _Diff;
    }

    internal static void FillRangeValues
               (CSettingsFile** _First, 
                uint _Count, 
                CSettingsFile** _Val, 
                SettingsFileAllocator* allocator,
                std._Scalar_ptr_iterator_tag pointerCategory, 
                std._Range_checked_iterator_tag rangeChecked )
    {
        // The tag and helper arguments only select this overload; the fill goes straight to
        // FillSettingsFilesUnchecked.
        FillSettingsFilesUnchecked(_First, _Count, _Val);
    }

    /// <summary>
    /// Leaves the range untouched; none of the arguments are read.
    /// </summary>
    internal static void DeallocateRangeNoOp(CSettingsFile** _First, CSettingsFile** _Last, SettingsFileAllocator* _Al, std._Scalar_ptr_iterator_tag pointerCategory)
    {
    }

    internal static void AssignRangeValues(CSettingsFile** _First, CSettingsFile** _Last, CSettingsFile** _Val)
    {
        // Every slot up to _Last gets the pointer stored at _Val, so all end up holding the same
        // value. An empty range writes nothing.
        for (; _First != _Last; ++_First)
        {
            *_First = *_Val;
        }
    }

    internal static std._Undefined_move_tag GetUndefinedMoveTag(CSettingsFile*** e)
    {
        std._Undefined_move_tag t = default(std._Undefined_move_tag);
        return t;
    }

    internal static CSettingsFile** GetIteratorPointerUnchecked(CSettingsFile*** _It, std._Unchanged_checked_iterator_base_type_tag baseTypeTag)
    {
        // Returns the pointer held in the iterator slot; the tag is not read.
        return *_It;
    }

    internal static CSettingsFile** MoveRangeToAllocated(CSettingsFile** _First, CSettingsFile** _Last, CSettingsFile** _Dest, SettingsFileAllocator* _Al, std._Undefined_move_tag moveCategory, std._Range_checked_iterator_tag rangeChecked)
    {
        // With the undefined-move tag, moving is a copy into unfilled storage through
        // CopySettingsFilesToAllocated.
        return CopySettingsFilesToAllocated(_First, _Last, _Dest, _Al);
    }

    internal static CSettingsFile** MoveRangeBackward
                  (CSettingsFile** _First,
                   CSettingsFile** _Last, 
                   CSettingsFile** _Dest,
                   std.random_access_iterator_tag iteratorCategory,
                   std._Scalar_ptr_iterator_tag pointerCategory,
                   std._Range_checked_iterator_tag rangeChecked)
    {
        // _Dest marks the end of the destination, and the copy lands just before it.
        int _Diff = (int)(_Last - _First);
        // Moving 3 pointers with _Dest at slot 10 sets _Ptr to slot 7.
        CSettingsFile** _Ptr = _Dest - _Diff;
        if (0 < _Diff)
        {
             // Slots 7 to 9 are written. memmove_s keeps this correct when source and destination
             // overlap, as when elements shift right within one buffer.
             memmove_s(_Ptr, (uint)(_Diff * sizeof(CSettingsFile*)), _First, (uint)(_Diff * sizeof(CSettingsFile*)));
        }

        // Returns the start of the written range, the opposite end from MoveRangeForward.
        return _Ptr;
    }

    internal static std.random_access_iterator_tag* GetRandomAccessTagOf
                           (std.random_access_iterator_tag* e, 
                            CSettingsFile*** p)
    {
        return e;
    }

    internal static void FillRangeCount
                  (CSettingsFile** _First,
                   uint _Count, 
                   CSettingsFile** _Val, 
                   std._Range_checked_iterator_tag rangeChecked)
    {
        // Counts down instead of using an end pointer, so a count of 0 writes nothing.
        for (; 0 < _Count; --_Count, ++_First)
        {
            *_First = *_Val;
        }
    }

    internal static CSettingsFile** CopyRangeToDestination
                 (CSettingsFile** _First,
                  CSettingsFile** _Last, 
                  CSettingsFile** _Dest, 
                  SettingsFileAllocator* allocator, 
                  std._Scalar_ptr_iterator_tag pointerCategory, 
                  std._Range_checked_iterator_tag rangeChecked)
    {
        // The difference passes through int before uint, so _Last must not be before _First or the
        // count turns into a very large unsigned value.
        uint _Diff = (uint)(int)(_Last - _First);
        if (0U < _Diff)
        {
            memmove_s(_Dest, (uint)(_Diff * sizeof(CSettingsFile*)), _First, (uint)(_Diff * sizeof(CSettingsFile*)));
        }

        // Returns the first slot after the copied pointers.
        return _Dest + _Diff;
    }

    // IModuleInformation methods
    internal static char* GetModuleName(CModuleInformation* e)
    {
        // Module strings are buffers 28 bytes apart: name at 4, description at 32, manufacturer at
        // 60, file path at 88, display name at 116. Each getter returns whatever GetStringData
        // gives for its buffer.
        return GetStringData((wstring*)((sbyte*)e + 4));
    }

    internal static char* GetModuleDescription(CModuleInformation* e)
    {
        return GetStringData((wstring*)((sbyte*)e + 32));
    }

    internal static char* GetModuleManufacturer(CModuleInformation* e)
    {
        return GetStringData((wstring*)((sbyte*)e + 60));
    }

    internal static char* GetModuleFilePath(CModuleInformation* e)
    {
        return GetStringData((wstring*)((sbyte*)e + 88));
    }

    internal static char* GetModuleDisplayName(CModuleInformation* e)
    {
        return GetStringData((wstring*)((sbyte*)e + 116));
    }

    internal static IBinary* GetBinaryImage(CModuleInformation* e)
    {
        // The binary image is embedded in the record at offset 144, so this returns a pointer into
        // the record, not a stored pointer, and it is valid only while the record lives.
        return (IBinary*)((sbyte*)e + 144);
    }

    internal static void SetModuleName(CModuleInformation* e, char* p)
    {
        // Setters write the same offsets the getters read, and storage of the text is left to
        // AssignString.
        AssignString((wstring*)((sbyte*)e + 4), p);
    }

    internal static void SetModuleDescription(CModuleInformation* e, char* p)
    {
        AssignString((wstring*)((sbyte*)e + 32), p);
    }

    internal static void SetModuleManufacturer(CModuleInformation* e, char* p)
    {
        AssignString((wstring*)((sbyte*)e + 60), p);
    }

    internal static void SetModuleFilePath(CModuleInformation* e, char* p)
    {
        AssignString((wstring*)((sbyte*)e + 88), p);
    }

    internal static void SetModuleDisplayName(CModuleInformation* e, char* p)
    {
        AssignString((wstring*)((sbyte*)e + 116), p);
    }

    internal static void* DestroyModuleInformation(CModuleInformation* e, uint p)
    {
        // As with settings files, members are always destroyed, and only bit 0 of p also deletes
        // the record itself.
        DestroyModuleInformationMembers(e);
        if((p & 1) != 0)
        {
            delete(e);
        }

        return e;
    }

    internal static uint GetModuleInformationCount(CModuleInformationList* e)
    {
        // Unlike the settings handler, the module vector sits 4 bytes into the list object, so
        // each access adds 4 before the cast.
        return GetModuleInformationVectorSize((std.ModuleInformationVector*)((sbyte*)e + 4));
    }

    internal static IModuleInformation* GetModuleInformationAt(CModuleInformationList* e, uint nIndex)
    {
        // An index at or beyond the used count returns null, so for two modules index 1 is the
        // last valid one.
        return nIndex >= 0 && GetModuleInformationVectorSize((std.ModuleInformationVector*)((sbyte*)e + 4)) > nIndex ? (IModuleInformation*)*GetModuleInformationElement((std.ModuleInformationVector*)((sbyte*)e + 4), nIndex) : null;
    }

    internal static std.ModuleInformationIterator* MakeBeginModuleVectorIterator(std.ModuleInformationVector* e, std.ModuleInformationIterator* p)
    {
        // Begin comes from offset 12 of the module vector, bound to that vector for later checks.
        InitializeModuleVectorIterator(p, *(CModuleInformation***)((sbyte*)e + 12), (std._Container_base_aux*)e);
        return p;
    }

    internal static std.ModuleInformationIterator* MakeEndModuleVectorIterator(std.ModuleInformationVector* e, std.ModuleInformationIterator* p)
    {
        // End is used-end at offset 16, one past the last filled slot.
        InitializeModuleVectorIterator(p, *(CModuleInformation***)((sbyte*)e + 16), (std._Container_base_aux*)e);
        return p;
    }

    internal static uint GetModuleInformationVectorSize(std.ModuleInformationVector* e)
    {
        // Size in elements; 0 for a vector with no buffer.
        return (uint)(*(CModuleInformation***)((sbyte*)e + 16) - *(CModuleInformation***)((sbyte*)e + 12));
    }

    internal static CModuleInformation** GetModuleIteratorValue(std.ModuleInformationIterator* e)
    {
        // Uses the checked const dereference, so the same bound checks apply.
        return GetModuleInformationIteratorPointer((std.ModuleInformationConstIterator*)e);
    }

    internal static std.ModuleInformationIterator* IncrementModuleVectorIterator(std.ModuleInformationIterator* e)
    {
        IncrementModuleIterator((std.ModuleInformationConstIterator*)e);
        return e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ModuleIteratorNotEquals(std.ModuleInformationConstIterator* e, std.ModuleInformationConstIterator* _Right)
    {
        // Inverts ModuleIteratorEquals and inherits its comparability report.
        return !ModuleIteratorEquals(e, _Right);
    }

    internal static void ReleaseModuleVector(std.ModuleInformationVectorHolder* e)
    {
        DisposeModuleVectorBase((std.ModuleInformationVectorBase*)e);
    }

    internal static uint GetModuleVectorCapacity(std.ModuleInformationVector* e)
    {
        // A null begin yields capacity 0; otherwise the count of allocated slots up to
        // storage-end.
        return *(CModuleInformation***)((sbyte*)e + 12) == null ? 0U : (uint)(*(CModuleInformation***)((sbyte*)e + 20) - *(CModuleInformation***)((sbyte*)e + 12));
    }

    internal static std.ModuleInformationConstIterator* MakeBeginModuleIterator(std.ModuleInformationVector* e, std.ModuleInformationConstIterator* p)
    {
        InitializeModuleIterator(p, *(CModuleInformation***)((sbyte*)e + 12), (std._Container_base_aux*)e);
        return p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ReserveModuleVector(std.ModuleInformationVector* e, uint _Capacity)
    {
        *(CModuleInformation***)((sbyte*)e + 12) = *(CModuleInformation***)((sbyte*)e + 16) = *(CModuleInformation***)((sbyte*)e + 20) = null;

        // The pointers are cleared in one chained assignment before the checks, so a zero request
        // leaves an empty vector and returns false. As with settings files, the vector must own no
        // buffer beforehand.
        if (0U == _Capacity)
        {
            return false;
        }
        else
        {
            // Requests above the limit go to ThrowModuleVectorTooLong.
            if (GetModuleMaxSize(e) < _Capacity)
            {
                ThrowModuleVectorTooLong();
            }
            else
            {
                *(CModuleInformation***)((sbyte*)e + 12) = AllocateModuleBuffer((ModuleInformationAllocator*)((sbyte*)e + 8), _Capacity);
                *(CModuleInformation***)((sbyte*)e + 16) = *(CModuleInformation***)((sbyte*)e + 12);
                *(CModuleInformation***)((sbyte*)e + 20) = *(CModuleInformation***)((sbyte*)e + 12) + _Capacity;
            }
            // Begin and used-end share the new buffer, so size starts at 0 and capacity at
            // _Capacity.
            return true;
        }
    }

    internal static void FreeModuleVectorStorage(std.ModuleInformationVector* e)
    {
        // Nothing is freed when no buffer exists, but all three pointers are still nulled.
        if (null != *(CModuleInformation***)((sbyte*)e + 12))
        {
            // Only the filled range is destroyed before the whole buffer is released.
            DestroyModuleRange(e, *(CModuleInformation***)((sbyte*)e + 12), *(CModuleInformation***)((sbyte*)e + 16));
            DeallocateModuleBuffer((ModuleInformationAllocator*)((sbyte*)e + 8), *(CModuleInformation***)((sbyte*)e + 12), (uint)(*(CModuleInformation***)((sbyte*)e + 20) - *(CModuleInformation***)((sbyte*)e + 12)));
        }

        *(CModuleInformation***)((sbyte*)e + 12) = *(CModuleInformation***)((sbyte*)e + 16) = *(CModuleInformation***)((sbyte*)e + 20) = null;
    }

    internal static CModuleInformation** FillModuleInformationRange(std.ModuleInformationVector* e, CModuleInformation** _Ptr, uint _Count, CModuleInformation** _Val)
    {
        // Fills _Count slots and returns the slot after them: 2 from slot 0 returns slot 2.
        UninitializedFillModuleInformation(_Ptr, _Count, _Val, (ModuleInformationAllocator*)((sbyte*)e + 8));
        return _Ptr + _Count;
    }

    internal static ModuleInformationAllocator* GetModuleAllocator(ModuleInformationAllocator* e)
    {
        // Returns e unchanged.
        return e;
    }

    internal static ModuleInformationAllocator* SetModuleAllocator(ModuleInformationAllocator* e, ModuleInformationAllocator* p)
    {
        // Returns e unchanged; p is not read.
        return e;
    }

    internal static std.ModuleInformationIterator* InitializeModuleVectorIterator(std.ModuleInformationIterator* e, CModuleInformation** _Ptr, std._Container_base_aux* _Pvector)
    {
        // Delegates to the const constructor after a cast, since both share one layout.
        InitializeModuleIterator((std.ModuleInformationConstIterator*)e, _Ptr, _Pvector);
        return e;
    }

    internal static CModuleInformation** GetModuleInformationIteratorPointer(std.ModuleInformationConstIterator* e)
    {
        // A module-information dereference needs a valid iterator, reported otherwise.
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // The current slot must be before the container's used-end, compared as unsigned 32-bit
        // values.
        if ((uint)*(CModuleInformation***)((sbyte*)e + 4) >= (uint)*(CModuleInformation***)((sbyte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 16))
        {
            _invalid_parameter_noinfo();
        }

        // Returns the slot address so the stored pointer can be read or replaced.
        return *(CModuleInformation***)((sbyte*)e + 4);
    }

    internal static std.ModuleInformationConstIterator* IncrementModuleIterator(std.ModuleInformationConstIterator* e)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // Incrementing at used-end is reported, so end cannot be stepped past.
        if ((uint)*(CModuleInformation***)((sbyte*)e + 4) >= (uint)*(CModuleInformation***)((sbyte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 16))
        {
            _invalid_parameter_noinfo();
        }

        *(CModuleInformation***)((sbyte*)e + 4) = *(CModuleInformation***)((sbyte*)e + 4) + 1;
        return e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ModuleIteratorEquals(std.ModuleInformationConstIterator* e, std.ModuleInformationConstIterator* _Right)
    {
        // Both the validity of e and the base-level comparison of the pair must pass before the
        // slots are compared.
        if (!IteratorIsValid((std._Iterator_base_aux*)e) ||
             !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        return *(CModuleInformation***)((sbyte*)e + 4) == *(CModuleInformation***)((sbyte*)_Right + 4);
    }

    internal static uint GetModuleMaxSize(std.ModuleInformationVector* e)
    {
        // Limit from the module vector's allocator helper at offset 8.
        return GetModuleMaxSizeLimit((ModuleInformationAllocator*)((sbyte*)e + 8));
    }

    internal static void DestroyModuleRange(std.ModuleInformationVector* e, CModuleInformation** _First, CModuleInformation** _Last)
    {
        DestroyModuleInformationPointers(_First, _Last, (ModuleInformationAllocator*)((sbyte*)e + 8));
    }

    internal static void DeallocateModuleBuffer(ModuleInformationAllocator* e, CModuleInformation** _Ptr, uint count)
    {
        // The count is not read; the whole block is deleted.
        delete(_Ptr);
    }

    internal static CModuleInformation** AllocateModuleBuffer(ModuleInformationAllocator* e, uint _Count)
    {
        return AllocateModuleInformationPointers(_Count, 0);
    }

    internal static std.ModuleInformationConstIterator* InitializeModuleIterator(std.ModuleInformationConstIterator* e, CModuleInformation** _Ptr, std._Container_base_aux* _Pvector)
    {
        // Base initialisation runs first, down to InitIteratorBase.
        InitializeModuleDebugIterator((std.ModuleInformationRanitBase*)e);
        // A null vector or a slot outside begin to used-end inclusive is reported, so end
        // iterators remain allowed.
        if (null == _Pvector ||
            (uint)*(CModuleInformation***)((sbyte*)_Pvector + 16) < (uint)_Ptr ||
            (uint)_Ptr < (uint)*(CModuleInformation***)((sbyte*)_Pvector + 12))
        {
            _invalid_parameter_noinfo();
        }

        // The slot is stored at offset 4 after the iterator is bound.
        BindIteratorToContainer((std._Iterator_base_aux*)e, _Pvector);
        *(CModuleInformation***)((sbyte*)e + 4) = _Ptr;
        return e;
    }

    internal static std.ModuleInformationConstIterator* AdvanceModuleIterator(std.ModuleInformationConstIterator* e, int _Off)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // The target must stay within begin and used-end inclusive: with 3 modules at slot 0,
        // offset 3 passes and offset 4 is reported.
        if ((uint)(*(CModuleInformation***)((sbyte*)e + 4) + _Off) > (uint)*(CModuleInformation***)((sbyte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 16) ||
            (uint)(*(CModuleInformation***)((sbyte*)e + 4) + _Off) < (uint)*(CModuleInformation***)((sbyte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 12))
        {
            _invalid_parameter_noinfo();
        }

        *(CModuleInformation***)((sbyte*)e + 4) = *(CModuleInformation***)((sbyte*)e + 4) + _Off;
        return e;
    }

    internal static int ModuleIteratorDistance(std.ModuleInformationConstIterator* e, std.ModuleInformationConstIterator* _Right)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e) ||
             !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        // Signed element distance: slot 1 minus slot 4 gives -3.
        return (int)(*(CModuleInformation***)((sbyte*)e + 4) - *(CModuleInformation***)((sbyte*)_Right + 4));
    }

    internal static std.ModuleInformationRanitBase* InitializeModuleDebugIterator(std.ModuleInformationRanitBase* e)
    {
        InitializeModuleIteratorCore((std.ModuleInformationIteratorCore*)e);
        return e;
    }

    internal static std.ModuleInformationIteratorCore* InitializeModuleIteratorCore(std.ModuleInformationIteratorCore* e)
    {
        InitIteratorBase((std._Iterator_base_aux*)e);
        return e;
    }

    internal static uint GetModuleMaxSizeLimit(ModuleInformationAllocator* e)
    {
        // Fixed at 0x3fffffff, so the fallback to 1 is never used.
        uint _Count = 0x3fffffffU;
        return 0U < _Count ? _Count : 1U;
    }

    internal static std.ModuleInformationIterator* OffsetModuleIterator(std.ModuleInformationIterator* e, int _Off)
    {
        // Checked advance in place, returning the same iterator.
        AdvanceModuleIterator((std.ModuleInformationConstIterator*)e, _Off);
        return e;
    }

    internal static CModuleInformation** CopyModuleRangeToAllocated
                  (std.ModuleInformationVector* e,
                   CModuleInformation** _First,
                   CModuleInformation** _Last,
                   CModuleInformation** _Ptr)
    {
        // Copies into unfilled module slots with the helper at offset 8.
        return UninitializedCopyModuleInformation(_First, _Last, _Ptr, (ModuleInformationAllocator*)((sbyte*)e + 8));
    }

    internal static AllocatorTag* GetModuleAllocatorReference(AllocatorTag* e, ModuleInformationAllocator* p)
    {
        return e;
    }

    internal static CModuleInformation** GetModuleIteratorPointer(CModuleInformation*** _It)
    {
        std._Unchanged_checked_iterator_base_type_tag p = default(std._Unchanged_checked_iterator_base_type_tag);
        // The default tag only selects the unchecked overload.
        return GetModuleIteratorPointerUnchecked(_It, p);
    }

    internal static std.random_access_iterator_tag* GetModuleRandomAccessTag
                          (std.random_access_iterator_tag* e,
                           CModuleInformation*** p, CModuleInformation*** s)
    {
        // Returns e; the iterator arguments are not read.
        return e;
    }

    internal static std._Scalar_ptr_iterator_tag GetModuleScalarPtrTag
                          (CModuleInformation*** e, CModuleInformation*** p)
    {
        std._Scalar_ptr_iterator_tag t = default(std._Scalar_ptr_iterator_tag);
        // A default tag choosing the plain-pointer path.
        return t;
    }

    internal static CModuleInformation** MoveModuleRangeForward
                       (CModuleInformation** _First, 
                        CModuleInformation** _Last,
                        CModuleInformation** _Dest, 
                        std.random_access_iterator_tag iteratorCategory,
                        std._Scalar_ptr_iterator_tag pointerCategory, 
                        std._Range_checked_iterator_tag rangeChecked)
    {
        // A reversed range gives a negative count and nothing is copied.
        int _Diff = (int)(_Last - _First);
        if (0 < _Diff)
        {
            memmove_s(_Dest, (uint)(_Diff * sizeof(CModuleInformation*)), _First, (uint)(_Diff * sizeof(CModuleInformation*)));
        }

        // Copying 2 pointers to slot 5 returns slot 7.
        return _Dest + _Diff;
    }

    internal static void FillModuleRangeValues(CModuleInformation** _First,
         uint _Count, 
         CModuleInformation** _Val, 
         ModuleInformationAllocator* allocator, 
         std._Scalar_ptr_iterator_tag pointerCategory, 
         std._Range_checked_iterator_tag rangeChecked)
    {
        // Goes straight to FillModuleInformationUnchecked; the other arguments only pick this
        // overload.
        FillModuleInformationUnchecked(_First, _Count, _Val);
    }

    /// <summary>
    /// Leaves the range untouched; no argument is read.
    /// </summary>
    internal static void ReleaseModuleRange(CModuleInformation** _First, CModuleInformation** _Last, ModuleInformationAllocator* _Al, std._Scalar_ptr_iterator_tag pointerCategory)
    {
    }

    internal static void AssignModuleRangeValues(CModuleInformation** _First, CModuleInformation** _Last, CModuleInformation** _Val)
    {
        // Each slot gets the pointer at _Val, and an empty range writes nothing.
        for (; _First != _Last; ++_First)
        {
            *_First = *_Val;
        }
    }

    internal static std._Undefined_move_tag GetModuleUndefinedMoveTag
                          (CModuleInformation*** e)
    {
        // A default tag value with no data.
        std._Undefined_move_tag t = default(std._Undefined_move_tag);
        return t;
    }

    internal static CModuleInformation** GetModuleIteratorPointerUnchecked(CModuleInformation*** _It, std._Unchanged_checked_iterator_base_type_tag baseTypeTag)
    {
        // Returns the pointer held in the slot; the tag is not read.
        return *_It;
    }

    internal static CModuleInformation** MoveModuleRangeToAllocated
                        (CModuleInformation** _First, 
                         CModuleInformation** _Last, 
                         CModuleInformation** _Dest, 
                         ModuleInformationAllocator* _Al, 
                         std._Undefined_move_tag moveCategory, 
                         std._Range_checked_iterator_tag rangeChecked)
    {
        // Under the undefined-move tag this copies into unfilled storage through
        // CopyModuleInformationToAllocated.
        return CopyModuleInformationToAllocated(_First, _Last, _Dest, _Al);
    }

    internal static CModuleInformation** MoveModuleRangeBackward
                (CModuleInformation** _First,
                 CModuleInformation** _Last, 
                 CModuleInformation** _Dest, 
                 std.random_access_iterator_tag iteratorCategory,
                 std._Scalar_ptr_iterator_tag pointerCategory,
                 std._Range_checked_iterator_tag rangeChecked)
    {
        // _Dest is the end of the destination. Moving 2 pointers with _Dest at slot 6 writes slots
        // 4 and 5 and returns slot 4.
        int _Diff = (int)(_Last - _First);
        CModuleInformation** _Ptr = _Dest - _Diff;
        if (0 < _Diff)
        {
             // memmove_s copes with the overlap that occurs when entries shift right inside one
             // buffer.
             memmove_s(_Ptr, (uint)(_Diff * sizeof(CModuleInformation*)), _First, (uint)(_Diff * sizeof(CModuleInformation*)));
        }

        return _Ptr;
    }

    internal static std.random_access_iterator_tag* GetModuleRandomAccessTagOf
                          (std.random_access_iterator_tag* e,
                           CModuleInformation*** p)
    {
        return e;
    }

    internal static void FillModuleRangeCount
               (CModuleInformation** _First,
                uint _Count, 
                CModuleInformation** _Val, 
                std._Range_checked_iterator_tag rangeChecked)
    {
        // Writes the pointer at _Val into _Count slots, counting down, so a count of 0 writes
        // nothing.
        for (; 0 < _Count; --_Count, ++_First)
        {
            *_First = *_Val;
        }
    }
}
