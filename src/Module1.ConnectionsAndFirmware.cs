/*
 * Reads and writes fields of native date/time, device connection and firmware version objects at
 * fixed byte offsets. It also implements two 32-bit pointer vectors with checked iterators, one
 * holding CDeviceConnection pointers and one holding CFirmwareVersion pointers. Each vector keeps
 * its allocator at offset 8 and its first, last and end-of-storage pointers at offsets 12, 16 and
 * 20, so size and capacity are byte distances shifted right by two. Iterators keep their current
 * element pointer at offset 4, after the base iterator data; dereference, step, offset, equality
 * and difference check the binding and bounds and call _invalid_parameter_noinfo on failure. The
 * list accessors index the vector embedded at offset 4 of their list object, and FreeDllLibraries
 * releases six module handles.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The CDateTime setters each store one 32-bit field: year, month, day, hour, minute and second
    /// at offsets 4 through 24 in steps of 4, and offset 0 is never written here. No range check is
    /// applied, so a month of 13 or a second of 99 is stored exactly as given.
    /// </summary>
    internal static unsafe void SetYear(CDateTime* e, uint year)
    {
        *(int*)((nint)e + 4) = (int)year;
    }

    internal static unsafe void SetMonth(CDateTime* e, uint month)
    {
        *(int*)((nint)e + 8) = (int)month;
    }

    internal static unsafe void SetDay(CDateTime* e, uint day)
    {
        *(int*)((nint)e + 12) = (int)day;
    }

    internal static unsafe void SetHour(CDateTime* e, uint hour)
    {
        *(int*)((nint)e + 16) = (int)hour;
    }

    internal static unsafe void SetMinute(CDateTime* e, uint minute)
    {
        *(int*)((nint)e + 20) = (int)minute;
    }

    internal static unsafe void SetSecond(CDateTime* e, uint second)
    {
        *(int*)((nint)e + 24) = (int)second;
    }

    /// <summary>
    /// The name is the string object at offset 4, and the next field starts at offset 32, so each
    /// string occupies 28 bytes. That matches the 28-byte spacing of the firmware version strings.
    /// </summary>
    internal static unsafe char* GetConnectionName(CDeviceConnection* e)
    {
        return GetStringData((std.wstring*)((nint)e + 4));
    }

    internal static unsafe int GetConnectionState(CDeviceConnection* e)
    {
        // The state shares offset 32 with SetConnected, so this returns whatever integer was last
        // written there.
        return *(int*)((nint)e + 32);
    }

    internal static unsafe char* GetConnectionDescription(CDeviceConnection* e)
    {
        // The description string starts at offset 36, right after the 4-byte state field.
        return GetStringData((std.wstring*)((nint)e + 36));
    }

    /// <summary>
    /// Any integer is accepted and stored at offset 32, not only 0 or 1, and GetConnectionState
    /// reads it back unchanged.
    /// </summary>
    internal static unsafe void SetConnected(CDeviceConnection* e, int connected)
    {
        *(int*)((nint)e + 32) = connected;
    }

    internal static unsafe void* DeleteDeviceConnection(CDeviceConnection* e, uint p)
    {
        // bhk always runs on e first. The storage itself is freed only when bit 0 of p is set: p =
        // 1 or 3 frees it, and p = 0 or 2 does not. e is returned in both cases, but after a free
        // it must not be dereferenced.
        bhk(e);
        if ((p & 1) != 0)
        {
            delete(e);
        }
        return e;
    }

    internal static unsafe uint GetDeviceConnectionCount(CDeviceConnectionList* e)
    {
        // The count is derived from the first and last pointers of the vector embedded at offset 4
        // of the list object.
        return GetDeviceConnectionSize((std.DeviceConnectionVector*)((nint)e + 4));
    }

    internal static unsafe IDeviceConnection* GetDeviceConnectionAt(CDeviceConnectionList* e, 
        uint nIndex)
    {
        IDeviceConnection* p;
        // Out-of-range indexes give null instead of failing. With three stored connections, index
        // 2 returns the third pointer and index 3 returns null, and an empty list returns null for
        // index 0. The slot's 32-bit content is read as an int and reinterpreted as
        // IDeviceConnection*.
        if (nIndex >= 0 && GetDeviceConnectionSize((std.DeviceConnectionVector*)((nint)e + 4)) > nIndex)
        {
            p = (IDeviceConnection*)*(int*)GetDeviceConnectionElement((std.DeviceConnectionVector*)((nint)e + 4), nIndex);
        }
        else
        {
            p = null;
        }
        return p;
    }

    internal static unsafe std.DeviceConnectionIterator* BeginDeviceConnectionIterator(std.DeviceConnectionVector* e, std.DeviceConnectionIterator* p)
    {
        // The begin iterator is bound to the vector's first pointer at offset 12, and the range
        // check in InitializeDeviceConnectionPtr runs on it.
        InitializeDeviceConnectionIterator(p, (CDeviceConnection**)*(int*)((nint)e + 12), (std._Container_base_aux*)e);
        return p;
    }

    internal static unsafe std.DeviceConnectionIterator* EndDeviceConnectionIterator(std.DeviceConnectionVector* e, std.DeviceConnectionIterator* p)
    {
        // The end iterator points at last (offset 16), the one-past-the-end position. The
        // initialization check accepts that position, but dereferencing or advancing it fails.
        InitializeDeviceConnectionIterator(p, (CDeviceConnection**)*(int*)((nint)e + 16), (std._Container_base_aux*)e);
        return p;
    }

    internal static unsafe uint GetDeviceConnectionSize(std.DeviceConnectionVector* e)
    {
        // For example, first 1000 and last 1012 give 12 bytes >> 2 = 3 elements, and an empty
        // vector with both pointers null gives 0.
        return (uint)(*(int*)((nint)e + 16) - *(int*)((nint)e + 12) >> 2);
    }

    internal static unsafe CDeviceConnection** DereferenceDeviceConnectionIterator(std.DeviceConnectionIterator* e)
    {
        // Forwards to the checked pointer dereference, whose layout this iterator shares.
        return DereferenceDeviceConnectionPtr((std.DeviceConnectionPtrIterator*)e);
    }

    internal static unsafe std.DeviceConnectionIterator* IncrementDeviceConnectionIterator(std.DeviceConnectionIterator* e)
    {
        // The step is checked inside AdvanceDeviceConnectionPtr, and the same iterator is returned
        // so calls can be chained.
        AdvanceDeviceConnectionPtr((std.DeviceConnectionPtrIterator*)e);
        return e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DeviceConnectionPtrNotEquals(std.DeviceConnectionPtrIterator* e, std.DeviceConnectionPtrIterator* _Right)
    {
        int s;
        // The result is the negation of DeviceConnectionPtrEquals, so it inherits that method's
        // validity check on both iterators.
        if (!DeviceConnectionPtrEquals(e, _Right))
        {
            s = 1;
        }
        else
        {
            s = 0;
        }
        return s != 0;
    }

    internal static unsafe void DestroyDeviceConnectionIteratorRange(std.DeviceConnectionIteratorRange* e)
    {
        // Disposal is delegated to the base-part disposer through a cast.
        DisposeDeviceConnectionVectorBase((std.DeviceConnectionIteratorRangeBase*)e);
    }

    internal static unsafe uint GetDeviceConnectionCapacity(std.DeviceConnectionVector* e)
    {
        int s;
        // A vector that never allocated has a null first pointer and reports capacity 0. Otherwise
        // capacity counts slots up to end of storage, so first 1000 and end 1020 give 5 even when
        // only 2 are in use.
        if (*(int*)((nint)e + 12) == 0)
        {
            s = 0;
        }
        else
        {
            s = *(int*)((nint)e + 20) - *(int*)((nint)e + 12) >> 2;
        }
        return (uint)s;
    }

    internal static unsafe std.DeviceConnectionPtrIterator* BeginDeviceConnectionPtrIterator(std.DeviceConnectionVector* e, std.DeviceConnectionPtrIterator* p)
    {
        // Builds the raw pointer iterator at first, rather than the wrapping iterator that
        // BeginDeviceConnectionIterator returns.
        InitializeDeviceConnectionPtr(p, (CDeviceConnection**)*(int*)((nint)e + 12), (std._Container_base_aux*)e);
        return p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReserveDeviceConnections(std.DeviceConnectionVector* e, uint _Capacity)
    {
        *(int*)((nint)e + 12) = 0;
        *(int*)((nint)e + 16) = 0;
        *(int*)((nint)e + 20) = 0;
        bool p;
        // The three pointers were cleared before this test. A zero capacity therefore leaves an
        // empty vector with no storage and returns false, and a later release sees a null first
        // pointer and frees nothing.
        if (_Capacity == 0)
        {
            p = false;
        }
        else
        {
            // Requests above GetDeviceConnectionMaxCount go to ThrowDeviceConnectionVectorTooLong
            // without allocating. Otherwise last starts equal to first (size 0) and end is first
            // plus 4 bytes per slot, so capacity 5 allocated at 1000 gives end 1020.
            if (GetDeviceConnectionMaxCount(e) < _Capacity)
            {
                ThrowDeviceConnectionVectorTooLong();
            }
            else
            {
                *(int*)((nint)e + 12) = (int)AllocateDeviceConnections((std.DeviceConnectionAllocator*)((nint)e + 8), _Capacity);
                *(int*)((nint)e + 16) = *(int*)((nint)e + 12);
                *(int*)((nint)e + 20) = *(int*)((nint)e + 12) + (int)_Capacity * 4;
            }
            // true is set after either inner branch, so the result separates only zero from
            // non-zero requested capacity.
            p = true;
        }
        return p;
    }

    internal static unsafe void ReleaseDeviceConnections(std.DeviceConnectionVector* e)
    {
        // Elements in [first, last) are destroyed first, then the whole block is freed with its
        // capacity, (end - first) >> 2. The null check makes an unallocated vector skip both
        // calls, and zeroing afterwards makes a second release a no-op.
        if (*(int*)((nint)e + 12) != 0)
        {
            DeallocateDeviceConnections(e, (CDeviceConnection**)*(int*)((nint)e + 12), (CDeviceConnection**)*(int*)((nint)e + 16));
            DeallocateDeviceConnectionStorage((std.DeviceConnectionAllocator*)((nint)e + 8), (CDeviceConnection**)*(int*)((nint)e + 12), (uint)(*(int*)((nint)e + 20) - *(int*)((nint)e + 12) >> 2));
        }

        *(int*)((nint)e + 12) = 0;
        *(int*)((nint)e + 16) = 0;
        *(int*)((nint)e + 20) = 0;
    }

    internal static unsafe CDeviceConnection** UninitializedFillDeviceConnections(std.DeviceConnectionVector* e, 
        CDeviceConnection** _Ptr, 
        uint _Count, 
        CDeviceConnection** _Val)
    {
        // The _Count slots starting at _Ptr are filled with the pointer value *_Val using the
        // allocator at offset 8. The return value is the first slot after them, so _Count 3 gives
        // _Ptr + 12 bytes.
        UninitializedFillDeviceConnectionPointers(_Ptr, _Count, _Val, (std.DeviceConnectionAllocator*)((nint)e + 8));
        return (CDeviceConnection**)((nint)_Ptr + (int)(_Count * 4));
    }
    internal static unsafe std.DeviceConnectionAllocator* GetDeviceConnectionAllocator(std.DeviceConnectionAllocator* e)
    {
        // The allocator carries no state used here, so the getter returns its own address.
        return e;
    }

    [SpecialName]
    internal static unsafe std.DeviceConnectionAllocator* AssignDeviceConnectionAllocator(std.DeviceConnectionAllocator* e, std.DeviceConnectionAllocator* p)
    {
        // Assignment ignores p and returns e unchanged, so assigning one allocator to another
        // changes no bytes.
        return e;
    }

    internal static unsafe std.DeviceConnectionIterator* InitializeDeviceConnectionIterator(std.DeviceConnectionIterator* e, 
        CDeviceConnection** _Ptr, 
        std._Container_base_aux* _Pvector)
    {
        // The wrapping iterator is laid out like the pointer iterator, so initialization is
        // delegated through a cast.
        InitializeDeviceConnectionPtr((std.DeviceConnectionPtrIterator*)e, _Ptr, _Pvector);
        return e;
    }

    internal static unsafe CDeviceConnection** DereferenceDeviceConnectionPtr(std.DeviceConnectionPtrIterator* e)
    {
        // Dereference first requires the iterator to be bound to a container, as checked by
        // IteratorIsValid.
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // The position must lie strictly before the container's last pointer at offset 16, so
        // dereferencing an end iterator fails.
        if ((uint)(*(int*)((nint)e + 4)) >= (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)e) + 16)))
        {
            _invalid_parameter_noinfo();
        }

        // Returns the address of the slot, not the stored connection pointer; callers read through
        // it once more.
        return (CDeviceConnection**)*(int*)((nint)e + 4);
    }

    internal static unsafe std.DeviceConnectionPtrIterator* AdvanceDeviceConnectionPtr(std.DeviceConnectionPtrIterator* e)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // Stepping has the same two checks as dereference, so an end iterator cannot be advanced
        // past last. A successful step adds 4 bytes, one pointer slot.
        if ((uint)(*(int*)((nint)e + 4)) >= (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)e) + 16)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)((nint)e + 4) = *(int*)((nint)e + 4) + 4;
        return e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DeviceConnectionPtrEquals(std.DeviceConnectionPtrIterator* e, std.DeviceConnectionPtrIterator* _Right)
    {
        // Comparison is allowed only when the left iterator is valid and IteratorEquals accepts
        // the pair. On failure _invalid_parameter_noinfo runs before the positions are compared.
        if (!IteratorIsValid((std._Iterator_base_aux*)e) || !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        int s;
        // Equality then depends only on the stored positions at offset 4.
        if (*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4))
        {
            s = 1;
        }
        else
        {
            s = 0;
        }
        return s != 0;
    }

    internal static unsafe uint GetDeviceConnectionMaxCount(std.DeviceConnectionVector* e)
    {
        // The maximum comes from the allocator at offset 8 and does not depend on the vector's
        // current contents.
        return GetDeviceConnectionMaxAllocation((std.DeviceConnectionAllocator*)((nint)e + 8));
    }

    internal static unsafe void DeallocateDeviceConnections(std.DeviceConnectionVector* e, 
        CDeviceConnection** _First, 
        CDeviceConnection** _Last)
    {
        // Destroys the pointer slots in [_First, _Last) through the vector's allocator. The
        // storage block itself is freed separately.
        DestroyDeviceConnectionPointers(_First, _Last, (std.DeviceConnectionAllocator*)((nint)e + 8));
    }

    internal static unsafe void DeallocateDeviceConnectionStorage(std.DeviceConnectionAllocator* e, 
        CDeviceConnection** _Ptr, 
        uint count)
    {
        // The count argument is not used; the whole block is released with delete.
        delete(_Ptr);
    }

    internal static unsafe CDeviceConnection** AllocateDeviceConnections(std.DeviceConnectionAllocator* e, uint _Count)
    {
        // The allocator argument is unused. AllocateDeviceConnectionPointers receives the slot
        // count and a zero second argument.
        return AllocateDeviceConnectionPointers(_Count, 0);
    }

    internal static unsafe std.DeviceConnectionPtrIterator* InitializeDeviceConnectionPtr(std.DeviceConnectionPtrIterator* e, 
        CDeviceConnection** _Ptr, 
        std._Container_base_aux* _Pvector)
    {
        // The base iterator data is prepared before the range check, so it is initialized even
        // when the check fails.
        ValidateDeviceConnectionIteratorAdapter((std.DeviceConnectionIteratorAdapter*)e);
        // A pointer is accepted when the vector exists and first <= _Ptr <= last, read from
        // offsets 12 and 16. Equality with last is allowed so that an end iterator can be built.
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (ulong)(nint)_Ptr || !((ulong)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16))))
        {
            _invalid_parameter_noinfo();
        }

        // The iterator is bound to the vector, and only then is the position stored at offset 4.
        BindIteratorToContainer((std._Iterator_base_aux*)e, _Pvector);
        *(int*)((nint)e + 4) = (int)_Ptr;
        return e;
    }

    internal static unsafe std.DeviceConnectionPtrIterator* OffsetDeviceConnectionPtr(std.DeviceConnectionPtrIterator* e, int _Off)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // The target is current + 4·_Off, checked against [first, last] of the bound container.
        // With first 1000 and last 1012, a position at 1004 may move by -1 through +2, but +3
        // (1016) or -2 (996) fails.
        if ((uint)(*(int*)((nint)e + 4) + _Off * 4) > (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)e) + 16)) || (uint)(*(int*)((nint)e + 4) + _Off * 4) < (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)e) + 12)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)((nint)e + 4) = *(int*)((nint)e + 4) + _Off * 4;
        return e;
    }

    internal static unsafe int DeviceConnectionPtrDifference(std.DeviceConnectionPtrIterator* e, std.DeviceConnectionPtrIterator* _Right)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e) || !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        // The distance in elements is the byte difference shifted right by 2, so positions 1012
        // and 1000 give 3. Because the shift is arithmetic, a left iterator before the right one
        // gives a negative count.
        return *(int*)((nint)e + 4) - *(int*)((nint)_Right + 4) >> 2;
    }

    internal static unsafe std.DeviceConnectionIteratorAdapter* ValidateDeviceConnectionIteratorAdapter(std.DeviceConnectionIteratorAdapter* e)
    {
        // The adapter chain ends in InitIteratorBase, which prepares the base iterator part.
        ValidateDeviceConnectionIteratorBase((std.DeviceConnectionIteratorBaseAdapter*)e);
        return e;
    }

    internal static unsafe std.DeviceConnectionIteratorBaseAdapter* ValidateDeviceConnectionIteratorBase(std.DeviceConnectionIteratorBaseAdapter* e)
    {
        InitIteratorBase((std._Iterator_base_aux*)e);
        return e;
    }

    internal static unsafe uint GetDeviceConnectionMaxAllocation(std.DeviceConnectionAllocator* e)
    {
        // The limit is fixed at 1073741823 pointers, and since it is positive that branch is
        // always taken. At four bytes per slot the limit is 4294967292 bytes, the largest slot
        // count whose byte size fits in a uint.
        uint p = 1073741823;
        uint t;
        if (0 < p)
        {
            t = p;
        }
        else
        {
            t = 1;
        }
        return (uint)t;
    }

    internal static unsafe std.DeviceConnectionIterator* OffsetDeviceConnectionIterator(std.DeviceConnectionIterator* e, int _Off)
    {
        // Forwards to OffsetDeviceConnectionPtr, so the same [first, last] bounds apply.
        OffsetDeviceConnectionPtr((std.DeviceConnectionPtrIterator*)e, _Off);
        return e;
    }

    internal static unsafe CDeviceConnection** CopyDeviceConnections(std.DeviceConnectionVector* e, 
        CDeviceConnection** _First, 
        CDeviceConnection** _Last, 
        CDeviceConnection** _Ptr)
    {
        // Copies the pointers in [_First, _Last) into uninitialized storage at _Ptr, using the
        // allocator at offset 8, and returns the helper's end position.
        return UninitializedMoveDeviceConnectionPointers(_First, _Last, _Ptr, (std.DeviceConnectionAllocator*)((nint)e + 8));
    }

    internal static unsafe std.AllocatorTag* GetDeviceConnectionAllocatorTag(std.AllocatorTag* e, std.DeviceConnectionAllocator* p)
    {
        return e;
    }

    internal static unsafe CDeviceConnection** UnwrapDeviceConnectionIterator(CDeviceConnection*** _It)
    {
        CDeviceConnection** e;
        // A default tag value is created and passed along. The tag holds no data and the result is
        // only the unwrapped pointer.
        std._Unchanged_checked_iterator_base_type_tag p = new std._Unchanged_checked_iterator_base_type_tag();
        e = UnwrapDeviceConnectionIteratorChecked(_It, p);
        return e;
    }

    internal static unsafe std.random_access_iterator_tag* GetRandomAccessIteratorTag(std.random_access_iterator_tag* e, 
        CDeviceConnection*** p, 
        CDeviceConnection*** s)
    {
        // Returns e as given; the iterator arguments are not read.
        return e;
    }

    internal static unsafe std._Scalar_ptr_iterator_tag GetScalarPtrIteratorTag(CDeviceConnection*** e, 
        CDeviceConnection*** p)
    {
        // Returns a freshly created tag value; neither pointer argument is read.
        std._Scalar_ptr_iterator_tag s, t = new std._Scalar_ptr_iterator_tag();
        s = t;
        return s;
    }

    internal static unsafe CDeviceConnection** MoveDeviceConnections(CDeviceConnection** _First, 
        CDeviceConnection** _Last, 
        CDeviceConnection** _Dest, 
        std.random_access_iterator_tag iteratorCategory, 
        std._Scalar_ptr_iterator_tag pointerCategory, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // The element count comes from the byte distance, and memmove_s is skipped when the range
        // is empty or reversed (e <= 0). memmove_s tolerates overlap, and the result is one past
        // the last written slot: 3 elements copied to 2000 return 2012.
        int e = (int)((nint)_Last - (nint)_First >> 2);
        CDeviceConnection** p;
        CDeviceConnection** s = (CDeviceConnection**)((nint)_Dest + e * 4);
        if (e > 0)
        {
            memmove_s((void*)_Dest, (uint)(e * 4), (void*)_First, (uint)(e * 4));
        }
        p = s;
        return p;
    }

    internal static unsafe void FillDeviceConnections(CDeviceConnection** _First, 
        uint _Count, 
        CDeviceConnection** _Val, 
        std.DeviceConnectionAllocator* allocator, 
        std._Scalar_ptr_iterator_tag pointerCategory, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // Only the destination, count and value are forwarded; the allocator and tag arguments are
        // not used.
        FillDeviceConnectionPointers(_First, _Count, _Val);
    }

    /// <summary>
    /// The body is empty, so destroying a range of these pointers leaves the objects they point to
    /// untouched.
    /// </summary>
    internal static unsafe void DeallocateDeviceConnectionRange(CDeviceConnection** _First, 
        CDeviceConnection** _Last, 
        std.DeviceConnectionAllocator* _Al, 
        std._Scalar_ptr_iterator_tag pointerCategory)
    {
    }

    internal static unsafe void FillRangeDeviceConnections(CDeviceConnection** _First, 
        CDeviceConnection** _Last, 
        CDeviceConnection** _Val)
    {
        // Every slot from _First up to, but not including, _Last receives the pointer value read
        // from *_Val, and equal bounds write nothing. The loop stops only on exact equality, so
        // _Last must be reachable from _First in 4-byte steps.
        while ((nint)_First != (nint)_Last)
        {
            *(int*)_First = *(int*)_Val;
            _First = (CDeviceConnection**)((nint)_First + 4);
        }
    }

    internal static unsafe std._Undefined_move_tag GetDeviceConnectionUndefinedMoveTag(CDeviceConnection*** e)
    {
        // Returns a new default tag; the iterator argument is not read.
        std._Undefined_move_tag p, s = new std._Undefined_move_tag();
        p = s;
        return p;
    }

    internal static unsafe CDeviceConnection** UnwrapDeviceConnectionIteratorChecked(CDeviceConnection*** _It, 
        std._Unchanged_checked_iterator_base_type_tag baseTypeTag)
    {
        // Reads the 32-bit pointer stored at _It; the tag argument is not consulted.
        return (CDeviceConnection**)*(int*)_It;
    }

    internal static unsafe CDeviceConnection** UninitializedMoveDeviceConnections(CDeviceConnection** _First, 
        CDeviceConnection** _Last, 
        CDeviceConnection** _Dest, 
        std.DeviceConnectionAllocator* _Al, 
        std._Undefined_move_tag moveCategory, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // Delegates the copy to CopyDeviceConnectionPointersToAllocated; the move and range tags
        // only select this overload's signature.
        return CopyDeviceConnectionPointersToAllocated(_First, _Last, _Dest, _Al);
    }

    internal static unsafe CDeviceConnection** MoveBackwardDeviceConnections(CDeviceConnection** _First, 
        CDeviceConnection** _Last, 
        CDeviceConnection** _Dest, 
        std.random_access_iterator_tag iteratorCategory, 
        std._Scalar_ptr_iterator_tag pointerCategory, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // _Dest is the end of the destination. The copy starts at _Dest - 4·e and that start is
        // returned, so 3 elements with _Dest 2012 are copied to 2000, which is also the return
        // value.
        int e = (int)((nint)_Last - (nint)_First >> 2);
        CDeviceConnection** p = (CDeviceConnection**)((nint)_Dest - e * 4);
        if (e > 0)
        {
            memmove_s((void*)p, (uint)(e * 4), (void*)_First, (uint)(e * 4));
        }
        return p;
    }

    internal static unsafe std.random_access_iterator_tag* GetRandomAccessTagFromDeviceConnectionIterator(std.random_access_iterator_tag* e, 
        CDeviceConnection*** p)
    {
        // Returns e; the iterator argument is unused.
        return e;
    }

    internal static unsafe void FillNDeviceConnections(CDeviceConnection** _First, 
        uint _Count, 
        CDeviceConnection** _Val, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // The counter is decremented before each write, so exactly _Count slots receive *_Val and
        // _Count 0 writes none. No end pointer bounds the writes.
        while (_Count > 0)
        {
            _Count = _Count - 1;
            *(int*)_First = *(int*)_Val;
            _First = (CDeviceConnection**)((nint)_First + 4);
        }
    }

    internal static unsafe CDeviceConnection** MoveDeviceConnectionsChecked(CDeviceConnection** _First, 
        CDeviceConnection** _Last, 
        CDeviceConnection** _Dest, 
        std.DeviceConnectionAllocator* allocator, 
        std._Scalar_ptr_iterator_tag pointerCategory, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // Computes the same destination end as MoveDeviceConnections, here with an unsigned count:
        // 2 elements copied to 3000 return 3008.
        uint e = (uint)(int)((nint)_Last - (nint)_First >> 2);
        CDeviceConnection** p;
        CDeviceConnection** s = (CDeviceConnection**)((nint)_Dest + (int)(e * 4));
        if (e > 0)
        {
            memmove_s((void*)_Dest, e * 4, (void*)_First, e * 4);
        }
        p = s;
        return p;
    }

    /// <summary>
    /// Six module handles sit in consecutive 4-byte slots at offsets 0 to 20. Each non-zero handle
    /// is passed to the Win32 FreeLibrary and every slot is zeroed afterwards, so a second call
    /// frees nothing and null slots are skipped.
    /// </summary>
    internal static unsafe void FreeDllLibraries(CDLLInterfaceFactory* e)
    {
        if (*(int*)e != 0)
        {
            FreeLibrary((HINSTANCE__*)*(int*)e);
        }

        *(int*)e = 0;
        if (*(int*)((nint)e + 4) != 0)
        {
            FreeLibrary((HINSTANCE__*)*(int*)((nint)e + 4));
        }

        *(int*)((nint)e + 4) = 0;
        if (*(int*)((nint)e + 8) != 0)
        {
            FreeLibrary((HINSTANCE__*)*(int*)((nint)e + 8));
        }

        *(int*)((nint)e + 8) = 0;
        if (*(int*)((nint)e + 12) != 0)
        {
            FreeLibrary((HINSTANCE__*)*(int*)((nint)e + 12));
        }

        *(int*)((nint)e + 12) = 0;
        if (*(int*)((nint)e + 16) != 0)
        {
            FreeLibrary((HINSTANCE__*)*(int*)((nint)e + 16));
        }

        *(int*)((nint)e + 16) = 0;
        if (*(int*)((nint)e + 20) != 0)
        {
            FreeLibrary((HINSTANCE__*)*(int*)((nint)e + 20));
        }

        *(int*)((nint)e + 20) = 0;
    }

    /// <summary>
    /// The firmware strings lie at offsets 4, 32, 60 and 88, 28 bytes apart, and each getter below
    /// has a setter on the same offset.
    /// </summary>
    internal static unsafe char* GetFirmwareVersionID(CFirmwareVersion* e)
    {
        return GetStringData((std.wstring*)((nint)e + 4));
    }

    internal static unsafe char* GetFirmwareVersionString(CFirmwareVersion* e)
    {
        return GetStringData((std.wstring*)((nint)e + 32));
    }

    internal static unsafe char* GetProductConfiguration(CFirmwareVersion* e)
    {
        return GetStringData((std.wstring*)((nint)e + 60));
    }

    internal static unsafe char* GetFirmwareDescription(CFirmwareVersion* e)
    {
        return GetStringData((std.wstring*)((nint)e + 88));
    }

    internal static unsafe void SetFirmwareVersionID(CFirmwareVersion* e, char* strFirmwareVersionID)
    {
        // AssignString replaces the string object at offset 4 with the text at
        // strFirmwareVersionID; the other setters do the same at 32, 60 and 88.
        AssignString((std.wstring*)((nint)e + 4), strFirmwareVersionID);
    }

    internal static unsafe void SetFirmwareVersionString(CFirmwareVersion* e, char* strFirmwareVersion)
    {
        AssignString((std.wstring*)((nint)e + 32), strFirmwareVersion);
    }

    internal static unsafe void SetProductConfiguration(CFirmwareVersion* e, char* strProductConfiguration)
    {
        AssignString((std.wstring*)((nint)e + 60), strProductConfiguration);
    }

    internal static unsafe void SetFirmwareDescription(CFirmwareVersion* e, char* strDescription)
    {
        AssignString((std.wstring*)((nint)e + 88), strDescription);
    }

    internal static unsafe void* DeleteFirmwareVersion(CFirmwareVersion* e, uint p)
    {
        // bly always runs on e first. delete follows only when bit 0 of p is set, and e is
        // returned either way.
        bly(e);
        if ((p & 1) != 0)
        {
            delete(e);
        }
        return e;
    }

    internal static unsafe uint GetFirmwareVersionCount(CFirmwareVersionList* e)
    {
        // The count is derived from the firmware vector embedded at offset 4 of the list object.
        return GetFirmwareVersionSize((std.FirmwareVersionVector*)((nint)e + 4));
    }

    internal static unsafe IFirmwareVersion* GetFirmwareVersionAt(CFirmwareVersionList* e, 
        uint nIndex)
    {
        IFirmwareVersion* p;
        // An index at or beyond the size yields null, so index 0 on an empty list returns null.
        // In-range slots are read as 32-bit values and cast to IFirmwareVersion*.
        if (nIndex >= 0 && GetFirmwareVersionSize((std.FirmwareVersionVector*)((nint)e + 4)) > nIndex)
        {
            p = (IFirmwareVersion*)*(int*)GetFirmwareVersionElement((std.FirmwareVersionVector*)((nint)e + 4), nIndex);
        }
        else
        {
            p = null;
        }
        return p;
    }

    internal static unsafe std.FirmwareVersionIterator* BeginFirmwareVersionIterator(std.FirmwareVersionVector* e, std.FirmwareVersionIterator* p)
    {
        // The begin iterator is placed at the first pointer at offset 12 and goes through the
        // range check in InitializeFirmwareVersionPtr.
        InitializeFirmwareVersionIterator(p, (CFirmwareVersion**)*(int*)((nint)e + 12), (std._Container_base_aux*)e);
        return p;
    }

    internal static unsafe std.FirmwareVersionIterator* EndFirmwareVersionIterator(std.FirmwareVersionVector* e, std.FirmwareVersionIterator* p)
    {
        // The end iterator is placed at last (offset 16), which is valid for comparison but not
        // for dereference.
        InitializeFirmwareVersionIterator(p, (CFirmwareVersion**)*(int*)((nint)e + 16), (std._Container_base_aux*)e);
        return p;
    }

    internal static unsafe uint GetFirmwareVersionSize(std.FirmwareVersionVector* e)
    {
        // Two stored firmware pointers spanning 1000 to 1008 give 8 >> 2 = 2.
        return (uint)(*(int*)((nint)e + 16) - *(int*)((nint)e + 12) >> 2);
    }

    internal static unsafe CFirmwareVersion** DereferenceFirmwareVersionIterator(std.FirmwareVersionIterator* e)
    {
        return DereferenceFirmwareVersionPtr((std.FirmwareVersionPtrIterator*)e);
    }

    internal static unsafe std.FirmwareVersionIterator* IncrementFirmwareVersionIterator(std.FirmwareVersionIterator* e)
    {
        AdvanceFirmwareVersionPtr((std.FirmwareVersionPtrIterator*)e);
        return e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FirmwareVersionPtrNotEquals(std.FirmwareVersionPtrIterator* e, std.FirmwareVersionPtrIterator* _Right)
    {
        int s;
        // The result negates FirmwareVersionPtrEquals and so performs the same container check.
        if (!FirmwareVersionPtrEquals(e, _Right))
        {
            s = 1;
        }
        else
        {
            s = 0;
        }
        return s != 0;
    }

    internal static unsafe void DestroyFirmwareVersionIteratorRange(std.FirmwareVersionIteratorRange* e)
    {
        // Disposal goes to the base-part disposer through a cast.
        DisposeFirmwareVersionVectorBase((std.FirmwareVersionIteratorRangeBase*)e);
    }

    internal static unsafe uint GetFirmwareVersionCapacity(std.FirmwareVersionVector* e)
    {
        int s;
        // A null first pointer reports 0; otherwise the slots up to end count, whether used or
        // not.
        if (*(int*)((nint)e + 12) == 0)
        {
            s = 0;
        }
        else
        {
            s = *(int*)((nint)e + 20) - *(int*)((nint)e + 12) >> 2;
        }
        return (uint)s;
    }

    internal static unsafe std.FirmwareVersionPtrIterator* BeginFirmwareVersionPtrIterator(std.FirmwareVersionVector* e, std.FirmwareVersionPtrIterator* p)
    {
        // Returns the unwrapped pointer iterator at first, bound to this vector.
        InitializeFirmwareVersionPtr(p, (CFirmwareVersion**)*(int*)((nint)e + 12), (std._Container_base_aux*)e);
        return p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReserveFirmwareVersions(std.FirmwareVersionVector* e, uint _Capacity)
    {
        *(int*)((nint)e + 12) = 0;
        *(int*)((nint)e + 16) = 0;
        *(int*)((nint)e + 20) = 0;
        bool p;
        // All three pointers are already zero here, so capacity 0 returns false with no storage
        // attached.
        if (_Capacity == 0)
        {
            p = false;
        }
        else
        {
            // An oversized request reaches ThrowFirmwareVersionVectorTooLong. Otherwise capacity 4
            // allocated at 5000 sets first and last to 5000 and end to 5016.
            if (GetFirmwareVersionMaxCount(e) < _Capacity)
            {
                ThrowFirmwareVersionVectorTooLong();
            }
            else
            {
                *(int*)((nint)e + 12) = (int)AllocateFirmwareVersions((std.FirmwareVersionAllocator*)((nint)e + 8), _Capacity);
                *(int*)((nint)e + 16) = *(int*)((nint)e + 12);
                *(int*)((nint)e + 20) = *(int*)((nint)e + 12) + (int)_Capacity * 4;
            }
            p = true;
        }
        return p;
    }

    internal static unsafe void ReleaseFirmwareVersions(std.FirmwareVersionVector* e)
    {
        // With storage present, the elements in [first, last) are destroyed and the block is
        // freed. The three pointers are zeroed in all cases, which makes a repeated call harmless.
        if (*(int*)((nint)e + 12) != 0)
        {
            DeallocateFirmwareVersions(e, (CFirmwareVersion**)*(int*)((nint)e + 12), (CFirmwareVersion**)*(int*)((nint)e + 16));
            DeallocateFirmwareVersionStorage((std.FirmwareVersionAllocator*)((nint)e + 8), (CFirmwareVersion**)*(int*)((nint)e + 12), (uint)(*(int*)((nint)e + 20) - *(int*)((nint)e + 12) >> 2));
        }

        *(int*)((nint)e + 12) = 0;
        *(int*)((nint)e + 16) = 0;
        *(int*)((nint)e + 20) = 0;
    }

    internal static unsafe CFirmwareVersion** UninitializedFillFirmwareVersions(std.FirmwareVersionVector* e, 
        CFirmwareVersion** _Ptr, 
        uint _Count, 
        CFirmwareVersion** _Val)
    {
        // Fills _Count slots with *_Val and returns the slot after them; _Count 0 returns _Ptr
        // itself.
        UninitializedFillFirmwareVersionPointers(_Ptr, _Count, _Val, (std.FirmwareVersionAllocator*)((nint)e + 8));
        return (CFirmwareVersion**)((nint)_Ptr + (int)(_Count * 4));
    }
    internal static unsafe std.FirmwareVersionAllocator* GetFirmwareVersionAllocator(std.FirmwareVersionAllocator* e)
    {
        return e;
    }

    [SpecialName]
    internal static unsafe std.FirmwareVersionAllocator* AssignFirmwareVersionAllocator(std.FirmwareVersionAllocator* e, std.FirmwareVersionAllocator* p)
    {
        // The argument p is ignored and e is returned unchanged.
        return e;
    }

    internal static unsafe std.FirmwareVersionIterator* InitializeFirmwareVersionIterator(std.FirmwareVersionIterator* e, 
        CFirmwareVersion** _Ptr, 
        std._Container_base_aux* _Pvector)
    {
        InitializeFirmwareVersionPtr((std.FirmwareVersionPtrIterator*)e, _Ptr, _Pvector);
        return e;
    }

    internal static unsafe CFirmwareVersion** DereferenceFirmwareVersionPtr(std.FirmwareVersionPtrIterator* e)
    {
        // Dereference is refused for an unbound iterator.
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // It is also refused at or past last, which includes the end iterator.
        if ((uint)(*(int*)((nint)e + 4)) >= (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)e) + 16)))
        {
            _invalid_parameter_noinfo();
        }

        return (CFirmwareVersion**)*(int*)((nint)e + 4);
    }

    internal static unsafe std.FirmwareVersionPtrIterator* AdvanceFirmwareVersionPtr(std.FirmwareVersionPtrIterator* e)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // Advancing an end iterator fails; otherwise the position moves by one 4-byte slot.
        if ((uint)(*(int*)((nint)e + 4)) >= (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)e) + 16)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)((nint)e + 4) = *(int*)((nint)e + 4) + 4;
        return e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FirmwareVersionPtrEquals(std.FirmwareVersionPtrIterator* e, std.FirmwareVersionPtrIterator* _Right)
    {
        // The left iterator must be valid and IteratorEquals must accept the pair before the
        // positions at offset 4 are compared.
        if (!IteratorIsValid((std._Iterator_base_aux*)e) || !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        int s;
        if (*(int*)((nint)e + 4) == *(int*)((nint)_Right + 4))
        {
            s = 1;
        }
        else
        {
            s = 0;
        }
        return s != 0;
    }

    internal static unsafe uint GetFirmwareVersionMaxCount(std.FirmwareVersionVector* e)
    {
        // Reads the fixed maximum from the allocator at offset 8.
        return GetFirmwareVersionMaxAllocation((std.FirmwareVersionAllocator*)((nint)e + 8));
    }

    internal static unsafe void DeallocateFirmwareVersions(std.FirmwareVersionVector* e, 
        CFirmwareVersion** _First, 
        CFirmwareVersion** _Last)
    {
        DestroyFirmwareVersionPointers(_First, _Last, (std.FirmwareVersionAllocator*)((nint)e + 8));
    }

    internal static unsafe void DeallocateFirmwareVersionStorage(std.FirmwareVersionAllocator* e, 
        CFirmwareVersion** _Ptr, 
        uint count)
    {
        // The count argument is unused; delete releases the block.
        delete(_Ptr);
    }

    internal static unsafe CFirmwareVersion** AllocateFirmwareVersions(std.FirmwareVersionAllocator* e, uint _Count)
    {
        // The allocator argument is unused, and the count goes to AllocateFirmwareVersionPointers
        // with 0 as second argument.
        return AllocateFirmwareVersionPointers(_Count, 0);
    }

    internal static unsafe std.FirmwareVersionPtrIterator* InitializeFirmwareVersionPtr(std.FirmwareVersionPtrIterator* e, 
        CFirmwareVersion** _Ptr, 
        std._Container_base_aux* _Pvector)
    {
        ValidateFirmwareVersionIteratorAdapter((std.FirmwareVersionIteratorAdapter*)e);
        // Accepts only first <= _Ptr <= last of a non-null vector, so both begin and end positions
        // pass.
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (ulong)(nint)_Ptr || !((ulong)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16))))
        {
            _invalid_parameter_noinfo();
        }

        // The iterator is bound before its position is stored at offset 4.
        BindIteratorToContainer((std._Iterator_base_aux*)e, _Pvector);
        *(int*)((nint)e + 4) = (int)_Ptr;
        return e;
    }

    internal static unsafe std.FirmwareVersionPtrIterator* OffsetFirmwareVersionPtr(std.FirmwareVersionPtrIterator* e, int _Off)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e))
        {
            _invalid_parameter_noinfo();
        }

        // With first 2000 and last 2016, a position at 2016 can move by -4 to reach first, but any
        // positive offset fails.
        if ((uint)(*(int*)((nint)e + 4) + _Off * 4) > (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)e) + 16)) || (uint)(*(int*)((nint)e + 4) + _Off * 4) < (uint)(*(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)e) + 12)))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)((nint)e + 4) = *(int*)((nint)e + 4) + _Off * 4;
        return e;
    }

    internal static unsafe int FirmwareVersionPtrDifference(std.FirmwareVersionPtrIterator* e, std.FirmwareVersionPtrIterator* _Right)
    {
        if (!IteratorIsValid((std._Iterator_base_aux*)e) || !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }

        // The element distance is the byte difference >> 2; 2000 minus 2016 gives -4.
        return *(int*)((nint)e + 4) - *(int*)((nint)_Right + 4) >> 2;
    }

    internal static unsafe std.FirmwareVersionIteratorAdapter* ValidateFirmwareVersionIteratorAdapter(std.FirmwareVersionIteratorAdapter* e)
    {
        ValidateFirmwareVersionIteratorBase((std.FirmwareVersionIteratorBaseAdapter*)e);
        return e;
    }

    internal static unsafe std.FirmwareVersionIteratorBaseAdapter* ValidateFirmwareVersionIteratorBase(std.FirmwareVersionIteratorBaseAdapter* e)
    {
        InitIteratorBase((std._Iterator_base_aux*)e);
        return e;
    }

    internal static unsafe uint GetFirmwareVersionMaxAllocation(std.FirmwareVersionAllocator* e)
    {
        // The positive constant is always chosen, so the limit is 1073741823 slots.
        uint p = 1073741823;
        uint t;
        if (0 < p)
        {
            t = p;
        }
        else
        {
            t = 1;
        }
        return (uint)t;
    }

    internal static unsafe std.FirmwareVersionIterator* OffsetFirmwareVersionIterator(std.FirmwareVersionIterator* e, int _Off)
    {
        // Delegates to OffsetFirmwareVersionPtr, so the same bounds apply.
        OffsetFirmwareVersionPtr((std.FirmwareVersionPtrIterator*)e, _Off);
        return e;
    }

    internal static unsafe CFirmwareVersion** CopyFirmwareVersions(std.FirmwareVersionVector* e, 
        CFirmwareVersion** _First, 
        CFirmwareVersion** _Last, 
        CFirmwareVersion** _Ptr)
    {
        // Copies [_First, _Last) into uninitialized storage at _Ptr through the allocator at
        // offset 8 and returns the end position the helper reports.
        return UninitializedMoveFirmwareVersionPointers(_First, _Last, _Ptr, (std.FirmwareVersionAllocator*)((nint)e + 8));
    }

    internal static unsafe std.AllocatorTag* GetFirmwareVersionAllocatorTag(std.AllocatorTag* e, std.FirmwareVersionAllocator* p)
    {
        return e;
    }

    internal static unsafe CFirmwareVersion** UnwrapFirmwareVersionIterator(CFirmwareVersion*** _It)
    {
        CFirmwareVersion** e;
        std._Unchanged_checked_iterator_base_type_tag p = new std._Unchanged_checked_iterator_base_type_tag();
        // Passes a default tag and returns the pointer stored at _It.
        e = UnwrapFirmwareVersionIteratorChecked(_It, p);
        return e;
    }

    internal static unsafe std.random_access_iterator_tag* GetFirmwareRandomAccessIteratorTag(std.random_access_iterator_tag* e, 
        CFirmwareVersion*** p, 
        CFirmwareVersion*** s)
    {
        return e;
    }

    internal static unsafe std._Scalar_ptr_iterator_tag GetFirmwareScalarPtrIteratorTag(CFirmwareVersion*** e, 
        CFirmwareVersion*** p)
    {
        std._Scalar_ptr_iterator_tag s, t = new std._Scalar_ptr_iterator_tag();
        s = t;
        return s;
    }

    internal static unsafe CFirmwareVersion** MoveFirmwareVersions(CFirmwareVersion** _First, 
        CFirmwareVersion** _Last, 
        CFirmwareVersion** _Dest, 
        std.random_access_iterator_tag iteratorCategory, 
        std._Scalar_ptr_iterator_tag pointerCategory, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // One past the written range is returned, and nothing is copied when e <= 0. memmove_s
        // handles overlapping ranges, so a shift inside one array is allowed.
        int e = (int)((nint)_Last - (nint)_First >> 2);
        CFirmwareVersion** p;
        CFirmwareVersion** s = (CFirmwareVersion**)((nint)_Dest + e * 4);
        if (e > 0)
        {
            memmove_s((void*)_Dest, (uint)(e * 4), (void*)_First, (uint)(e * 4));
        }
        p = s;
        return p;
    }

    internal static unsafe void FillFirmwareVersions(CFirmwareVersion** _First, 
        uint _Count, 
        CFirmwareVersion** _Val, 
        std.FirmwareVersionAllocator* allocator, 
        std._Scalar_ptr_iterator_tag pointerCategory, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // Forwards destination, count and value only; the allocator and tags are not used.
        FillFirmwareVersionPointers(_First, _Count, _Val);
    }

    /// <summary>
    /// The empty body leaves the pointed-to firmware objects untouched when a range is destroyed.
    /// </summary>
    internal static unsafe void DeallocateFirmwareVersionRange(CFirmwareVersion** _First, 
        CFirmwareVersion** _Last, 
        std.FirmwareVersionAllocator* _Al, 
        std._Scalar_ptr_iterator_tag pointerCategory)
    {
    }

    internal static unsafe void FillRangeFirmwareVersions(CFirmwareVersion** _First, 
        CFirmwareVersion** _Last, 
        CFirmwareVersion** _Val)
    {
        // Writes *_Val into each slot of [_First, _Last), advancing 4 bytes per slot, until the
        // pointers are exactly equal.
        while ((nint)_First != (nint)_Last)
        {
            *(int*)_First = *(int*)_Val;
            _First = (CFirmwareVersion**)((nint)_First + 4);
        }
    }

    internal static unsafe std._Undefined_move_tag GetFirmwareUndefinedMoveTag(CFirmwareVersion*** e)
    {
        std._Undefined_move_tag p, s = new std._Undefined_move_tag();
        p = s;
        return p;
    }

    internal static unsafe CFirmwareVersion** UnwrapFirmwareVersionIteratorChecked(CFirmwareVersion*** _It, 
        std._Unchanged_checked_iterator_base_type_tag baseTypeTag)
    {
        // Reads the raw pointer held at _It; the tag is ignored.
        return (CFirmwareVersion**)*(int*)_It;
    }

    internal static unsafe CFirmwareVersion** UninitializedMoveFirmwareVersions(CFirmwareVersion** _First, 
        CFirmwareVersion** _Last, 
        CFirmwareVersion** _Dest, 
        std.FirmwareVersionAllocator* _Al, 
        std._Undefined_move_tag moveCategory, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // The copy is delegated to CopyFirmwareVersionPointersToAllocated.
        return CopyFirmwareVersionPointersToAllocated(_First, _Last, _Dest, _Al);
    }

    internal static unsafe CFirmwareVersion** MoveBackwardFirmwareVersions(CFirmwareVersion** _First, 
        CFirmwareVersion** _Last, 
        CFirmwareVersion** _Dest, 
        std.random_access_iterator_tag iteratorCategory, 
        std._Scalar_ptr_iterator_tag pointerCategory, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // _Dest marks the end of the destination, so 2 elements with _Dest 4008 are copied to 4000
        // and 4000 is returned.
        int e = (int)((nint)_Last - (nint)_First >> 2);
        CFirmwareVersion** p = (CFirmwareVersion**)((nint)_Dest - e * 4);
        if (e > 0)
        {
            memmove_s((void*)p, (uint)(e * 4), (void*)_First, (uint)(e * 4));
        }
        return p;
    }

    internal static unsafe std.random_access_iterator_tag* GetRandomAccessTagFromFirmwareVersionIterator(std.random_access_iterator_tag* e, 
        CFirmwareVersion*** p)
    {
        return e;
    }

    internal static unsafe void FillNFirmwareVersions(CFirmwareVersion** _First, 
        uint _Count, 
        CFirmwareVersion** _Val, 
        std._Range_checked_iterator_tag rangeChecked)
    {
        // Writes *_Val into exactly _Count consecutive slots; no end pointer bounds the writes.
        while (_Count > 0)
        {
            _Count = _Count - 1;
            *(int*)_First = *(int*)_Val;
            _First = (CFirmwareVersion**)((nint)_First + 4);
        }
    }
}
