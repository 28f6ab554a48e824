/*
 * Provides the low-level runtime behind the dialog and array code: growable raw-memory arrays
 * whose 8-byte elements are small vectors of string pairs, string-buffer allocation and resizing,
 * edit and button control messaging, and setters that store dialog fonts, captions, colours and
 * placement at fixed offsets in the dialog object. The fa and gf arrays keep a flag byte at offset
 * 4, a count at 16, a grow step at 20, a capacity at 24 and a data pointer at 28. Their add,
 * set-at-grow and resize routines all go through one capacity routine (bwh or cdg), which destroys
 * or constructs slots as the capacity moves. Element vectors (fb, gg) hold a count at offset 0 and
 * a buffer at offset 4, and they grow five entries at a time. Archive serialization chooses
 * between store and load by the archive's mode bit and moves element pointers in bounded chunks.
 */
using System;
using System.Runtime.InteropServices;
using VidLib;

internal partial class Module1
{
    /// <summary>
    /// Allocator callback that returns a fresh malloc block of nrBytes; the old size and the last
    /// argument are ignored, so nothing is copied from an earlier block.
    /// </summary>
    internal static unsafe void* bsx(ArrayAllocator* self, uint nrBytes, uint oldsize_bytes, int unused)
    {
        return malloc(nrBytes);
    }

    /// <summary>
    /// Releases a block from bsx with free; the size argument is ignored.
    /// </summary>
    internal static unsafe void bsz(ArrayAllocator* self, void* p, uint nrBytes, int unused)
    {
        free(p);
    }

    /// <summary>
    /// Turns a failed HRESULT into an MFC exception: E_OUTOFMEMORY, the value tested here, becomes
    /// a memory exception, and any other code becomes an OLE exception carrying hr.
    /// </summary>
    internal static void bta(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }

        AfxThrowOleException(hr);
    }

    internal static unsafe void bth(VidExpBase* self)
    {
        // empty
    }

    /// <summary>
    /// Stores the mode in the int at offset 4, which bto reads back.
    /// </summary>
    internal static unsafe void btn(VidDebug* self, int mode)
    {
        *(int*)((ulong)(nint)self + 4) = mode;
    }

    internal static unsafe int bto(VidDebug* self)
    {
        return *(int*)((ulong)(nint)self + 4);
    }

    /// <summary>
    /// Returns the int kept at offset 188 of the dialog object.
    /// </summary>
    internal static unsafe int btp(CDynDialogEx* self)
    {
        return *(int*)((ulong)(nint)self + 188);
    }

    internal static unsafe void btt(ev* self)
    {
        but((ey*)self);
    }

    /// <summary>
    /// Calls bua first, then assigns str into the string at offset 20 through buq, so the copy
    /// happens after bua's work.
    /// </summary>
    internal static unsafe void bub(VidDebug* self, eb* str)
    {
        bua(self);
        buq((eb*)((ulong)(nint)self + 20), str);
    }

    /// <summary>
    /// The slot at offset 56 holds a dialog; when it is non-zero it goes to bzx with a 3000
    /// timeout, and an empty slot does nothing.
    /// </summary>
    internal static unsafe void bud(VidDebug* self)
    {
        VidDebug* dialogSlot = (VidDebug*)((ulong)(nint)self + 56);
        if (*(int*)dialogSlot != 0)
        {
            bzx((CDynDialogEx**)dialogSlot, 3000);
        }
    }

    /// <summary>
    /// Alternates the value passed to SetPriorityClass for the current process: while wu is false
    /// the value has all bits set (~0), while it is true it is 0. wu is flipped afterwards, so
    /// successive calls alternate between the two values.
    /// </summary>
    internal static unsafe void buk(uint hparam, uint lparam, CDynDialogItemEx* cdl)
    {
        int priority = 0;
        if (!wu)
        {
            priority = ~priority;
        }

        int dwPriorityClass = priority;
        SetPriorityClass(GetCurrentProcess(), (uint)dwPriorityClass);
        wu = ((wu == false) ? true : false);
    }

    /// <summary>
    /// Assignment for a string buffer; it returns at once when both pointers are the same, so a
    /// buffer is never copied onto itself, and otherwise copies through bux.
    /// </summary>
    internal static unsafe eb* buq(eb* self, eb* s)
    {
        if ((nint)s == (nint)self)
        {
            return self;
        }

        bux((bq*)self, (bq*)s);
        return self;
    }

    /// <summary>
    /// Returns the negation of bwc on the two buffers, via buy.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bur(eb* self, eb* other)
    {
        return buy((bq*)self, (bq*)other);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool buy(bq* self, bq* other)
    {
        return !bwc(self, other);
    }

    /// <summary>
    /// Set-at-grow with end-relative indexing, where a negative i counts back from the count (count
    /// 3, i -1 gives slot 2). When the index is not below count and index + 1 reaches capacity,
    /// capacity grows to index + grow step + 1, and count becomes index + 1. For example, count 3,
    /// capacity 4, grow step 2 and i 5 give 4 &gt;= 4, so capacity becomes 8 and count 6. The item
    /// is then assigned into the 8-byte slot through bvy.
    /// </summary>
    internal static unsafe void bvd(fa* self, int i, fb* item)
    {
        int index;
        if (i < 0)
        {
            index = *(int*)((ulong)(nint)self + 16uL) + i;
        }
        else
        {
            index = i;
        }

        int count = *(int*)((ulong)(nint)self + 16uL);
        if ((uint)index >= (uint)count)
        {
            if ((uint)(index + 1) >= *(uint*)((ulong)(nint)self + 24uL))
            {
                int target;
                if (i < 0)
                {
                    target = count + i;
                }
                else
                {
                    target = i;
                }

                bwh(self, (uint)(target + *(int*)((ulong)(nint)self + 20uL) + 1));
            }

            int newIndex;
            if (i < 0)
            {
                newIndex = *(int*)((ulong)(nint)self + 16uL) + i;
            }
            else
            {
                newIndex = i;
            }

            *(int*)((ulong)(nint)self + 16uL) = newIndex + 1;
        }

        int slot;
        if (i < 0)
        {
            slot = *(int*)((ulong)(nint)self + 16uL) + i;
        }
        else
        {
            slot = i;
        }

        uint offset = (uint)slot;
        bvy((fb*)(offset * 8u + *(int*)((ulong)(nint)self + 28uL)), item);
    }

    /// <summary>
    /// Empties the array. Unless the flag byte at offset 4 is set, every slot up to capacity (not
    /// just up to count) is destroyed with bvz, then the block goes to bwj. Data, count and
    /// capacity are zeroed even when there was no block.
    /// </summary>
    internal static unsafe void bvg(fa* self)
    {
        if (*(int*)((ulong)(nint)self + 28uL) != 0)
        {
            if (*(byte*)((ulong)(nint)self + 4uL) == 0)
            {
                for (uint index = 0u; index < *(uint*)((ulong)(nint)self + 24uL); index++)
                {
                    bvz((fb*)((int)(index * 8) + *(int*)((ulong)(nint)self + 28uL)));
                }
            }

            bwj(*(int*)((ulong)(nint)self + 28uL), *(uint*)((ulong)(nint)self + 24uL));
        }

        *(int*)((ulong)(nint)self + 28uL) = 0;
        *(int*)((ulong)(nint)self + 16uL) = 0;
        *(int*)((ulong)(nint)self + 24uL) = 0;
    }

    /// <summary>
    /// Returns slot i's address as data + 8 * i, with a negative i counting back from the count.
    /// </summary>
    internal static unsafe fb* bvq(fa* self, int i)
    {
        uint index;
        if (i < 0)
        {
            index = (uint)(*(int*)((ulong)(nint)self + 16uL) + i);
        }
        else
        {
            index = (uint)i;
        }

        return (fb*)(index * 8 + *(int*)((ulong)(nint)self + 28uL));
    }

    /// <summary>
    /// Returns the raw data pointer, which is zero after bxh or bvg.
    /// </summary>
    internal static unsafe fb* bvr(fa* self)
    {
        return (fb*)*(int*)((ulong)(nint)self + 28uL);
    }

    /// <summary>
    /// Assignment for an element vector: frees the current pair buffer, resets the count to zero
    /// and appends each 64-byte pair of other with bwa, so capacity is rebuilt in blocks of five.
    /// </summary>
    internal static unsafe fb* bvy(fb* self, fb* other)
    {
        free(*(int*)((ulong)(nint)self + 4uL));
        *(int*)((ulong)(nint)self + 4uL) = 0;
        *(int*)self = 0;
        for (uint index = 0u; index < *(uint*)other; index++)
        {
            bwa(self, (ez.Pair*)((int)(index * 64) + *(int*)((ulong)(nint)other + 4uL)));
        }

        return self;
    }

    /// <summary>
    /// Passes each pair up to the count to bxb, then frees the buffer.
    /// </summary>
    internal static unsafe void bvz(fb* self)
    {
        for (uint index = 0u; index < *(uint*)self; index++)
        {
            bxb((int)(index * 64) + *(int*)((ulong)(nint)self + 4uL));
        }

        free(*(int*)((ulong)(nint)self + 4uL));
    }

    /// <summary>
    /// Appends a copy of pair and returns its index. Whenever the count is a multiple of five (zero
    /// included), the buffer is reallocated to count + 5 entries of 64 bytes and the five new slots
    /// are constructed with bxa. For example, count 5 reallocates to 640 bytes, constructs slots 5
    /// to 9, copies into slot 5, sets count 6 and returns 5.
    /// </summary>
    internal static unsafe uint bwa(fb* self, ez.Pair* pair)
    {
        uint count;
        if (*(uint*)self % 5 == 0)
        {
            *(int*)((ulong)(nint)self + 4uL) = (int)realloc(*(int*)((ulong)(nint)self + 4uL), (*(uint*)self + 5) * 64);
            count = *(uint*)self;
            uint slot = count;
            if (slot < count + 5)
            {
                uint offset = (uint)(int)slot * 64u;
                do
                {
                    bxa((ez.Pair*)(*(int*)((ulong)(nint)self + 4uL) + (int)offset));
                    slot++;
                    offset += 64;
                }
                while (slot < *(uint*)self + 5);
            }
        }

        uint last = *(uint*)self;
        int element = (int)last * 64 + *(int*)((ulong)(nint)self + 4uL);
        *(int*)self = (int)last + 1;
        bwb((ez.Pair*)element, pair);
        return (uint)(*(int*)self - 1);
    }

    /// <summary>
    /// Copies a pair member by member: the string at offset 0 and the string at offset 32, each
    /// through buq.
    /// </summary>
    internal static unsafe ez.Pair* bwb(ez.Pair* self, ez.Pair* other)
    {
        buq((eb*)self, (eb*)other);
        buq((eb*)((ulong)(nint)self + 32uL), (eb*)((ulong)(nint)other + 32uL));
        return self;
    }

    /// <summary>
    /// First allocation for a character buffer. It records newSize as capacity, and for zero leaves
    /// the data pointer null. Otherwise it allocates through bye and, unless the flag byte at
    /// offset 4 is set, writes a zero character into each of the newSize two-byte slots. The count
    /// is not touched.
    /// </summary>
    internal static unsafe void bwd(bq* self, uint newSize)
    {
        *(int*)((ulong)(nint)self + 24uL) = (int)newSize;
        if (newSize == 0)
        {
            *(int*)((ulong)(nint)self + 28uL) = 0;
            return;
        }

        *(int*)((ulong)(nint)self + 28uL) = (int)bye(newSize, 0u, 742);
        if (*(byte*)((ulong)(nint)self + 4uL) == 0)
        {
            for (uint index = 0u; (int)index < (int)newSize; index++)
            {
                char* character = (char*)((int)(index * 2) + *(int*)((ulong)(nint)self + 28uL));
                if (character != null)
                {
                    *((short*)character) = 0;
                }
            }
        }
    }

    /// <summary>
    /// Appends a copy of item and returns its index. The byte at offset 12 is cleared first, and
    /// the array grows by the step at offset 20 when it is full or has no block yet. The count is
    /// then raised before bvy copies into the new slot; for example, count 4, capacity 4 and step 4
    /// grow the array to 8 and return 4.
    /// </summary>
    internal static unsafe uint bwf(fa* self, fb* item)
    {
        *(sbyte*)((ulong)(nint)self + 12uL) = 0;
        uint capacity = *(uint*)((ulong)(nint)self + 24uL);
        if (capacity <= *(uint*)((ulong)(nint)self + 16uL) || *(int*)((ulong)(nint)self + 28uL) == 0)
        {
            bwh(self, *(uint*)((ulong)(nint)self + 20uL) + capacity);
        }

        uint count = *(uint*)((ulong)(nint)self + 16uL);
        int slot = (int)count * 8 + *(int*)((ulong)(nint)self + 28uL);
        *(int*)((ulong)(nint)self + 16uL) = (int)count + 1;
        bvy((fb*)slot, item);
        return (uint)(*(int*)((ulong)(nint)self + 16uL) - 1);
    }

    /// <summary>
    /// Sets the count, first raising capacity to exactly newLen when it is too small; capacity is
    /// never reduced here.
    /// </summary>
    internal static unsafe void bwg(fa* self, uint newLen)
    {
        if (*(uint*)((ulong)(nint)self + 24uL) < newLen)
        {
            bwh(self, newLen);
        }

        *(int*)((ulong)(nint)self + 16uL) = (int)newLen;
    }

    /// <summary>
    /// Moves capacity to newSize. Unless the flag byte at offset 4 is set, slots from newSize up to
    /// the old capacity are destroyed first. After reallocation through bxg, which is given the old
    /// capacity, the new slots from the old capacity up to newSize are constructed with bwm. A
    /// newSize of zero frees the block through bwj and leaves data null. The count is clamped to
    /// the new capacity, so count 10 with newSize 6 gives count 6.
    /// </summary>
    internal static unsafe void bwh(fa* self, uint newSize)
    {
        if (*(byte*)((ulong)(nint)self + 4uL) == 0)
        {
            for (uint index = newSize; (int)index < *(int*)((ulong)(nint)self + 24uL); index++)
            {
                bvz((fb*)((int)(index * 8) + *(int*)((ulong)(nint)self + 28uL)));
            }
        }

        fa* capacityField;
        fa* dataField;
        if (newSize == 0)
        {
            capacityField = (fa*)((ulong)(nint)self + 24uL);
            dataField = (fa*)((ulong)(nint)self + 28uL);
            bwj(*(int*)dataField, *(uint*)capacityField);
            *(int*)dataField = 0;
        }
        else
        {
            capacityField = (fa*)((ulong)(nint)self + 24uL);
            dataField = (fa*)((ulong)(nint)self + 28uL);
            *(int*)dataField = (int)bxg(*(int*)dataField, newSize, *(uint*)capacityField, 764);
        }

        // Read before capacity is overwritten, so it still holds the old value; with a null block
        // the construction loop starts at slot 0.
        uint oldCapacity;
        if (*(int*)dataField != 0)
        {
            oldCapacity = *(uint*)capacityField;
        }
        else
        {
            oldCapacity = 0u;
        }

        if (*(byte*)((ulong)(nint)self + 4uL) == 0)
        {
            for (uint index = oldCapacity; (int)index < (int)newSize; index++)
            {
                bwm((fb*)((int)(index * 8) + *(int*)dataField));
            }
        }

        *(int*)capacityField = (int)newSize;
        if (*(uint*)((ulong)(nint)self + 16uL) > newSize)
        {
            *(int*)((ulong)(nint)self + 16uL) = (int)newSize;
        }
    }

    internal static unsafe void bwl(fb* pointer)
    {
        bvz(pointer);
    }

    /// <summary>
    /// Default-constructs an element vector with a zero count and a null buffer. A null pointer is
    /// left alone, and the try/finally passes the pointer to delete only when construction did not
    /// finish.
    /// </summary>
    internal static unsafe void bwm(fb* pointer)
    {
        fb* original = pointer;
        bool done = false;
        try
        {
            if (pointer == null)
            {
                done = true;
                return;
            }

            *(int*)pointer = 0;
            *(int*)((ulong)(nint)pointer + 4uL) = 0;
            done = true;
        }
        finally
        {
            if (!done)
            {
                delete(original, pointer);
            }
        }
    }

    /// <summary>
    /// Passes the item's 8 raw bytes to dnv and returns its result.
    /// </summary>
    internal static unsafe uint bwq(fb* item)
    {
        return dnv((byte*)item, 8u);
    }

    /// <summary>
    /// Decrements the counter at offset 8 when it is positive and reports whether it did; a counter
    /// of zero or below is left unchanged and false is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bwu(ff* self)
    {
        int count = *(int*)((ulong)(nint)self + 8L);
        if (count > 0)
        {
            *(int*)((ulong)(nint)self + 8L) = count - 1;
            return true;
        }

        return false;
    }

    internal static unsafe int bwz(ff* self)
    {
        return *(int*)((ulong)(nint)self + 8L);
    }

    /// <summary>
    /// Constructs one pair in place through bxd and skips a null pointer; like bwm, it hands the
    /// pointer to delete if construction does not complete.
    /// </summary>
    internal static unsafe void bxa(ez.Pair* pointer)
    {
        ez.Pair* original = pointer;
        bool done = false;
        try
        {
            if (pointer == null)
            {
                done = true;
                return;
            }

            bxd(pointer);
            done = true;
        }
        finally
        {
            if (!done)
            {
                delete(original, pointer);
            }
        }
    }

    /// <summary>
    /// Copy-constructs an element vector. Unlike bvy, which frees an existing buffer, it starts
    /// from a zero count and a null buffer, then appends every 64-byte pair of other with bwa.
    /// </summary>
    internal static unsafe fb* bxc(fb* self, fb* other)
    {
        *(int*)self = 0;
        *(int*)((ulong)(nint)self + 4uL) = 0;
        for (uint index = 0u; index < *(uint*)other; index++)
        {
            bwa(self, (ez.Pair*)(*(int*)((ulong)(nint)other + 4uL) + (int)index * 64));
        }

        return self;
    }

    /// <summary>
    /// First allocation for an fa array. It sets capacity to newSize and allocates through bxf,
    /// leaving data null for zero. Unless the flag byte at offset 4 is set, it constructs each
    /// 8-byte slot with bwm. The count is left as it was.
    /// </summary>
    internal static unsafe void bxe(fa* self, uint newSize)
    {
        *(int*)((ulong)(nint)self + 24uL) = (int)newSize;
        if (newSize == 0)
        {
            *(int*)((ulong)(nint)self + 28uL) = 0;
            return;
        }

        *(int*)((ulong)(nint)self + 28uL) = (int)bxf(newSize, 0u, 742);
        if (*(byte*)((ulong)(nint)self + 4uL) == 0)
        {
            for (uint index = 0u; (int)index < (int)newSize; index++)
            {
                bwm((fb*)((int)(index * 8) + *(int*)((ulong)(nint)self + 28uL)));
            }
        }
    }

    /// <summary>
    /// Initializes an fa array to empty: the int at offset 8 takes xk, the flag bytes at 4, 12 and
    /// 13 are cleared, and data, capacity and count are zeroed. The grow step at offset 20 is not
    /// set here.
    /// </summary>
    internal static unsafe void bxh(fa* self)
    {
        *(int*)((ulong)(nint)self + 8L) = xk;
        *(sbyte*)((ulong)(nint)self + 4uL) = 0;
        *(sbyte*)((ulong)(nint)self + 13uL) = 0;
        *(sbyte*)((ulong)(nint)self + 12uL) = 0;
        *(int*)((ulong)(nint)self + 28uL) = 0;
        *(int*)((ulong)(nint)self + 24uL) = 0;
        *(int*)((ulong)(nint)self + 16uL) = 0;
    }

    /// <summary>
    /// Three-way comparison of the 8 raw bytes of two elements through memcmp.
    /// </summary>
    internal static unsafe int bxo(fb* left, fb* right)
    {
        return memcmp(left, right, 8u);
    }

    /// <summary>
    /// True only when left's 8 bytes compare below right's under memcmp; bxq uses this as its
    /// less-than.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bxp(fb* left, fb* right)
    {
        return (memcmp(left, right, 8u) < 0) switch
        {
            true => true,
            _ => false,
        };
    }

    /// <summary>
    /// Median of three under bxp. When first &lt; second, it returns second if second &lt; third,
    /// else third if first &lt; third, else first; byte orders 1, 3, 2 give third. Otherwise it
    /// returns first if first &lt; third, else third if second &lt; third, else second.
    /// </summary>
    internal static unsafe fb* bxq(fb* first, fb* second, fb* third)
    {
        if (bxp(first, second))
        {
            if (bxp(second, third))
            {
                return second;
            }

            if (bxp(first, third))
            {
                return third;
            }

            return first;
        }

        if (bxp(first, third))
        {
            return first;
        }

        if (bxp(second, third))
        {
            return third;
        }

        return second;
    }

    /// <summary>
    /// Makes the same median-of-three choice as bxq, but each comparison goes through bxr with the
    /// given comparer.
    /// </summary>
    internal static unsafe fb* bxt(fg* comparer, fb* first, fb* second, fb* third)
    {
        if (bxr(comparer, first, second))
        {
            if (bxr(comparer, second, third))
            {
                return second;
            }

            if (bxr(comparer, first, third))
            {
                return third;
            }

            return first;
        }

        if (bxr(comparer, first, third))
        {
            return first;
        }

        if (bxr(comparer, second, third))
        {
            return third;
        }

        return second;
    }

    /// <summary>
    /// Compares two 8-byte elements byte by byte and returns -1, 1 or 0 at the first difference.
    /// Bytes are read as signed, so 0xFF counts as -1 and sorts below 0x01.
    /// </summary>
    internal static unsafe int bxu(fb* left, fb* right)
    {
        fb* current = right;
        int position = 0;
        do
        {
            // left - right + current keeps a second cursor into left that has moved the same
            // distance as current has moved into right.
            sbyte leftByte = *(sbyte*)((ulong)(nint)left - (ulong)(nint)right + (ulong)(nint)current);
            sbyte rightByte = *(sbyte*)current;
            if (leftByte < rightByte)
            {
                return -1;
            }

            if (leftByte > rightByte)
            {
                return 1;
            }

            position++;
            current = (fb*)((ulong)(nint)current + 1uL);
        }
        while (position < 8);

        return 0;
    }

    /// <summary>
    /// True when both elements' 8 bytes are identical.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool byb(fb* left, fb* right)
    {
        return (memcmp(left, right, 8u) == 0) switch
        {
            true => true,
            _ => false,
        };
    }

    internal static unsafe void delete(void* memory, void* placement)
    {
        // empty
    }

    /// <summary>
    /// Frees a character buffer. It releases the block through byg with its capacity when there is
    /// one, then zeroes data, count and capacity.
    /// </summary>
    internal static unsafe void byf(bq* self)
    {
        uint data = *(uint*)((ulong)(nint)self + 28uL);
        if (data != 0)
        {
            byg(data, *(uint*)((ulong)(nint)self + 24uL));
        }

        *(int*)((ulong)(nint)self + 28uL) = 0;
        *(int*)((ulong)(nint)self + 16uL) = 0;
        *(int*)((ulong)(nint)self + 24uL) = 0;
    }

    /// <summary>
    /// Writes a zero character unless the pointer is null.
    /// </summary>
    internal static unsafe void byi(char* pointer)
    {
        if (pointer != null)
        {
            *((short*)pointer) = 0;
        }
    }

    /// <summary>
    /// Resizes a character buffer's capacity the way bwh does for fa. Zero frees through byg;
    /// otherwise byh reallocates, given the old capacity. Unless the flag byte at offset 4 is set,
    /// the new characters from the old capacity up to newSize are zeroed. The count is clamped to
    /// the new capacity.
    /// </summary>
    internal static unsafe void byj(bq* self, uint newSize)
    {
        nint flagAddress = (nint)((ulong)(nint)self + 4uL);
        bq* capacityField;
        bq* dataField;
        if (newSize == 0)
        {
            capacityField = (bq*)((ulong)(nint)self + 24uL);
            dataField = (bq*)((ulong)(nint)self + 28uL);
            byg(*(int*)dataField, *(uint*)capacityField);
            *(int*)dataField = 0;
        }
        else
        {
            capacityField = (bq*)((ulong)(nint)self + 24uL);
            dataField = (bq*)((ulong)(nint)self + 28uL);
            *(int*)dataField = (int)byh(*(int*)dataField, newSize, *(uint*)capacityField, 764);
        }

        uint oldCapacity;
        if (*(int*)dataField != 0)
        {
            oldCapacity = *(uint*)capacityField;
        }
        else
        {
            oldCapacity = 0u;
        }

        if (*(byte*)flagAddress == 0)
        {
            for (uint index = oldCapacity; (int)index < (int)newSize; index++)
            {
                char* character = (char*)((int)(index * 2) + *(int*)dataField);
                if (character != null)
                {
                    *((short*)character) = 0;
                }
            }
        }

        *(int*)capacityField = (int)newSize;
        if (*(uint*)((ulong)(nint)self + 16uL) > newSize)
        {
            *(int*)((ulong)(nint)self + 16uL) = (int)newSize;
        }
    }

    /// <summary>
    /// Each CEdit helper sends a Win32 message to the window handle stored at offset 32. This one
    /// sends EM_GETMODIFY and returns whether the text is marked as modified.
    /// </summary>
    internal static unsafe int byl(CEdit* self)
    {
        return SendMessageW(*(int*)((ulong)(nint)self + 32L), 186u, 0u, 0);
    }

    /// <summary>
    /// Sends EM_LINESCROLL: wParam carries the character count and lParam the line count, matching
    /// the message's horizontal-then-vertical order.
    /// </summary>
    internal static unsafe void bym(CEdit* self, int nLines, int nChars)
    {
        SendMessageW(*(int*)((ulong)(nint)self + 32L), 182u, (uint)nChars, nLines);
    }

    /// <summary>
    /// Sends EM_REPLACESEL with bCanUndo in wParam and the text pointer, cast to int, in lParam.
    /// </summary>
    internal static unsafe void byn(CEdit* self, char* lpszNewText, int bCanUndo)
    {
        SendMessageW(*(int*)((ulong)(nint)self + 32L), 194u, (uint)bCanUndo, (int)lpszNewText);
    }

    /// <summary>
    /// EM_SETSEL selects nStartChar to nEndChar. Unless bNoScroll is non-zero, EM_SCROLLCARET
    /// follows to bring the caret into view.
    /// </summary>
    internal static unsafe void byo(CEdit* self, int nStartChar, int nEndChar, int bNoScroll)
    {
        SendMessageW(*(int*)((ulong)(nint)self + 32L), 177u, (uint)nStartChar, nEndChar);
        if (bNoScroll == 0)
        {
            SendMessageW(*(int*)((ulong)(nint)self + 32L), 183u, 0u, 0);
        }
    }

    /// <summary>
    /// Sends EM_LIMITTEXT with nMax as the character limit.
    /// </summary>
    internal static unsafe void byp(CEdit* self, uint nMax)
    {
        SendMessageW(*(int*)((ulong)(nint)self + 32L), 197u, nMax, 0);
    }

    internal static unsafe void byv(CObject* self, CArchive* ar)
    {
        // empty
    }

    internal static unsafe void byw(CObject* self)
    {
        // empty
    }

    internal static unsafe void byx(CObject* self, CDumpContext* dc)
    {
        // empty
    }

    internal static unsafe void* byz(uint nSize)
    {
        return @new(nSize);
    }

    /// <summary>
    /// Fills the rectangle as left, top, right and bottom in consecutive ints and returns it so
    /// calls can be chained.
    /// </summary>
    internal static unsafe CRect* bza(CRect* self, int l, int t, int r, int b)
    {
        *(int*)self = l;
        *(int*)((ulong)(nint)self + 4uL) = t;
        *(int*)((ulong)(nint)self + 8uL) = r;
        *(int*)((ulong)(nint)self + 12uL) = b;
        return self;
    }

    /// <summary>
    /// Sends BM_GETCHECK and returns the button's check state.
    /// </summary>
    internal static unsafe int bzb(CButton* self)
    {
        return SendMessageW(*(int*)((ulong)(nint)self + 32L), 240u, 0u, 0);
    }

    internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
    {
        return MessageBoxW(hWnd, lpText, lpCaption, uType);
    }

    /// <summary>
    /// Returns the unsigned value at offset 16 of the cd object.
    /// </summary>
    internal static unsafe uint bzc(cd* self)
    {
        return *(uint*)((ulong)(nint)self + 16uL);
    }

    /// <summary>
    /// Frees through delete; bzr's unwind path uses this.
    /// </summary>
    internal static unsafe void bzd(void* p)
    {
        delete(p);
    }

    internal static unsafe void bzg(CDialogThread* self)
    {
        dzx((CWinThread*)self);
    }

    /// <summary>
    /// Returns bzo's message map; self is not used.
    /// </summary>
    internal static unsafe AFX_MSGMAP* bzn(CDynDialogEx* self)
    {
        return bzo();
    }

    /// <summary>
    /// Dynamic-creation routine that allocates 68 bytes and constructs them with bze. A null
    /// allocation yields null. If bze throws, the unwind helper frees the block with bzd.
    /// </summary>
    internal static unsafe CObject* bzr()
    {
        CDialogThread* thread = (CDialogThread*)@new(68u);
        bool done = false;
        CDialogThread* result;
        try
        {
            if (thread != null)
            {
                result = bze(thread);
                done = true;
            }
            else
            {
                result = null;
                done = true;
            }
        }
        finally
        {
            if (!done)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bzd), thread);
            }
        }

        return (CObject*)result;
    }

    internal static unsafe CRuntimeClass* bzs()
    {
        return dzo();
    }

    /// <summary>
    /// Passes 2 to dzn when a dialog exists, then always calls bzy with the timeout and 0 and
    /// returns its result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bzx(CDynDialogEx** dlg, int timeout)
    {
        uint dialog = *(uint*)dlg;
        if (dialog != 0)
        {
            dzn(dialog, 2);
        }

        return bzy(dlg, timeout, 0);
    }

    /// <summary>
    /// Stores the font at offset 156 in every case. Only when the window handle at offset 32 exists
    /// and the font is non-null does it call dzm, cfs and then dzl with the handle and cfq's value.
    /// A font set before the window exists is therefore only recorded.
    /// </summary>
    internal static unsafe void bzz(CDynDialogEx* self, CFont* pFont)
    {
        *(int*)((ulong)(nint)self + 156uL) = (int)pFont;
        if (*(int*)((ulong)(nint)self + 32uL) != 0 && pFont != null)
        {
            dzm((CWnd*)self, 0u, 64u, 0u);
            cfs((CWnd*)self, pFont, 1);
            dzl(*(int*)((ulong)(nint)self + 32uL), 48u, cfq(pFont), 1, 1, 0);
        }
    }

    /// <summary>
    /// Stores the flag at offset 180.
    /// </summary>
    internal static unsafe void caa(CDynDialogEx* self, int bUse)
    {
        *(int*)((ulong)(nint)self + 180uL) = bUse;
    }

    /// <summary>
    /// Builds a rectangle from four shorts stored as x, y, width and height at offsets 222 to 228.
    /// Right is x + width and bottom is y + height, so 10, 20, 100, 50 give (10, 20, 110, 70).
    /// </summary>
    internal static unsafe void cab(CDynDialogEx* self, tagRECT* lpRect)
    {
        *(int*)lpRect = *(short*)((ulong)(nint)self + 222uL);
        *(int*)((ulong)(nint)lpRect + 4uL) = *(short*)((ulong)(nint)self + 224uL);
        *(int*)((ulong)(nint)lpRect + 8uL) = *(short*)((ulong)(nint)self + 226uL) + *(int*)lpRect;
        *(int*)((ulong)(nint)lpRect + 12uL) = *(short*)((ulong)(nint)self + 228uL) + *(int*)((ulong)(nint)lpRect + 4uL);
    }

    /// <summary>
    /// Inverse of cab: width and height are right - left and bottom - top, and left and top are
    /// stored as they are, all truncated to 16 bits. (10, 20, 110, 70) gives back 10, 20, 100, 50.
    /// </summary>
    internal static unsafe void cac(CDynDialogEx* self, tagRECT* lpRect)
    {
        *(short*)((ulong)(nint)self + 226uL) = (short)(*(int*)((ulong)(nint)lpRect + 8uL) - *(int*)lpRect);
        *(short*)((ulong)(nint)self + 228uL) = (short)(*(int*)((ulong)(nint)lpRect + 12uL) - *(int*)((ulong)(nint)lpRect + 4uL));
        *(short*)((ulong)(nint)self + 222uL) = (short)(*(int*)lpRect);
        *(short*)((ulong)(nint)self + 224uL) = (short)(*(int*)((ulong)(nint)lpRect + 4uL));
    }

    /// <summary>
    /// Keeps the caption in the string at offset 152 via dyk. When the window already exists, dyl
    /// also receives dyn's view of that string so the shown caption updates.
    /// </summary>
    internal static unsafe void cah(CDynDialogEx* self, char* lpszCaption)
    {
        CDynDialogEx* caption = (CDynDialogEx*)((ulong)(nint)self + 152uL);
        dyk((ATL.bk*)caption, lpszCaption);
        if (*(int*)((ulong)(nint)self + 32uL) != 0)
        {
            dyl((CWnd*)self, dyn((ATL.bm*)caption));
        }
    }

    internal static unsafe void cam(CDynDialogEx* self, void* value)
    {
        *(int*)((ulong)(nint)self + 144uL) = (int)value;
    }

    /// <summary>
    /// Stores the value at offset 164 and sets the byte at 173, the same byte cas sets.
    /// </summary>
    internal static unsafe void car(CDynDialogEx* self, uint value)
    {
        *(int*)((ulong)(nint)self + 164uL) = (int)value;
        *(sbyte*)((ulong)(nint)self + 173uL) = 1;
    }

    /// <summary>
    /// Records the colour and replaces the brush at offset 160. Any previous brush is deleted
    /// before CreateSolidBrush makes a new one from the colour, so only one brush is held at a
    /// time. It also sets the byte at 173 and stores needTransparent at 172.
    /// </summary>
    internal static unsafe void cas(CDynDialogEx* self, uint color, [MarshalAs(UnmanagedType.U1)] bool needTransparent)
    {
        *(int*)((ulong)(nint)self + 168uL) = (int)color;
        uint brush = *(uint*)((ulong)(nint)self + 160uL);
        if (brush != 0)
        {
            DeleteObject(brush);
        }

        *(int*)((ulong)(nint)self + 160uL) = (int)CreateSolidBrush(*(uint*)((ulong)(nint)self + 168uL));
        *(sbyte*)((ulong)(nint)self + 173uL) = 1;
        *(bool*)((ulong)(nint)self + 172uL) = needTransparent;
    }

    /// <summary>
    /// Looks up child control 15 of abl through dym. When abm is non-null, it reads that control's
    /// check state with bzb and stores it through abm.
    /// </summary>
    internal static unsafe void caz(uint hparam, uint lparam, CDynDialogItemEx* cdl)
    {
        CButton* button = (CButton*)dym((CWnd*)abl, 15);
        if (abm != null)
        {
            *abm = bzb(button);
        }
    }

    /// <summary>
    /// Key filter for dialogs that examines only WM_KEYDOWN (256). Enter (13) or Escape (27) posts
    /// WM_CLOSE to the dialog's window at offset 32 and returns true to mark the key handled; every
    /// other message or key returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cba(uint msg, HWND__* wnd, uint wp, int lp, CDynDialogEx* dialog, void* context)
    {
        if (msg != 256)
        {
            return false;
        }

        switch (wp)
        {
            case 13u:
            case 27u:
                PostMessageW(*(int*)((ulong)(nint)dialog + 32L), 16u, 0u, 0);
                return true;
        }

        return false;
    }

    internal static unsafe void cbf(gd* self)
    {
        cbi((ge*)self);
    }

    /// <summary>
    /// Appends by setting the element at index count through cdb and returns that index, which is
    /// the count before the append.
    /// </summary>
    internal static unsafe int cbn(fd* self, CDynDialogItemEx* newElement)
    {
        int count = *(int*)((ulong)(nint)self + 8L);
        cdb(self, count, newElement);
        return count;
    }

    /// <summary>
    /// Returns the element's address through cda, which checks the bounds.
    /// </summary>
    internal static unsafe CDynDialogItemEx** cbo(fd* self, int nIndex)
    {
        return cda(self, nIndex);
    }

    /// <summary>
    /// Serializes the array through the archive, with bit 0 of the mode field at offset 24 choosing
    /// the direction. When the bit is clear, the count at offset 8 is passed to dyw. When it is
    /// set, dyv supplies a count and ccz resizes the array to it before any elements move. In both
    /// cases cdc then transfers the element pointers.
    /// </summary>
    internal static unsafe void cbq(fd* self, CArchive* archive)
    {
        if ((*(int*)((ulong)(nint)archive + 24L) & 1) == 0)
        {
            dyw(archive, *(uint*)((ulong)(nint)self + 8uL));
        }
        else
        {
            uint count = dyv(archive);
            ccz(self, (int)count, -1);
        }

        cdc(archive, (CDynDialogItemEx**)*(int*)((ulong)(nint)self + 4uL), *(int*)((ulong)(nint)self + 8uL));
    }

    /// <summary>
    /// Returns the larger value, or the left one on a tie.
    /// </summary>
    internal static unsafe int cbr(int* left, int* right)
    {
        int leftValue = *left;
        int rightValue = *right;
        int result;
        if (leftValue < rightValue)
        {
            result = rightValue;
        }
        else
        {
            result = leftValue;
        }

        return result;
    }

    /// <summary>
    /// Set-at-grow for gf arrays, the same as bvd. A negative i counts from the end, growth goes
    /// through cdg to index + grow step + 1 when index + 1 reaches capacity, count becomes index +
    /// 1, and ccu copies the item into the 8-byte slot.
    /// </summary>
    internal static unsafe void cbw(gf* self, int i, gg* item)
    {
        int index;
        if (i < 0)
        {
            index = *(int*)((ulong)(nint)self + 16uL) + i;
        }
        else
        {
            index = i;
        }

        int count = *(int*)((ulong)(nint)self + 16uL);
        if ((uint)index >= (uint)count)
        {
            if ((uint)(index + 1) >= *(uint*)((ulong)(nint)self + 24uL))
            {
                int target;
                if (i < 0)
                {
                    target = count + i;
                }
                else
                {
                    target = i;
                }

                cdg(self, (uint)(target + *(int*)((ulong)(nint)self + 20uL) + 1));
            }

            int newIndex;
            if (i < 0)
            {
                newIndex = *(int*)((ulong)(nint)self + 16uL) + i;
            }
            else
            {
                newIndex = i;
            }

            *(int*)((ulong)(nint)self + 16uL) = newIndex + 1;
        }

        int slot;
        if (i < 0)
        {
            slot = *(int*)((ulong)(nint)self + 16uL) + i;
        }
        else
        {
            slot = i;
        }

        uint offset = (uint)slot;
        ccu((gg*)(offset * 8u + *(int*)((ulong)(nint)self + 28uL)), item);
    }

    /// <summary>
    /// Empties a gf array the way bvg does: it destroys every capacity slot with ccv unless the
    /// flag byte at 4 is set, frees through cdi, and zeroes data, count and capacity.
    /// </summary>
    internal static unsafe void cbz(gf* self)
    {
        if (*(int*)((ulong)(nint)self + 28uL) != 0)
        {
            if (*(byte*)((ulong)(nint)self + 4uL) == 0)
            {
                for (uint index = 0u; index < *(uint*)((ulong)(nint)self + 24uL); index++)
                {
                    ccv((gg*)((int)(index * 8) + *(int*)((ulong)(nint)self + 28uL)));
                }
            }

            cdi(*(int*)((ulong)(nint)self + 28uL), *(uint*)((ulong)(nint)self + 24uL));
        }

        *(int*)((ulong)(nint)self + 28uL) = 0;
        *(int*)((ulong)(nint)self + 16uL) = 0;
        *(int*)((ulong)(nint)self + 24uL) = 0;
    }

    /// <summary>
    /// Returns slot i's address as data + 8 * i, with a negative i counting back from the count.
    /// </summary>
    internal static unsafe gg* ccj(gf* self, int i)
    {
        uint index;
        if (i < 0)
        {
            index = (uint)(*(int*)((ulong)(nint)self + 16uL) + i);
        }
        else
        {
            index = (uint)i;
        }

        return (gg*)(index * 8 + *(int*)((ulong)(nint)self + 28uL));
    }

    /// <summary>
    /// Returns the raw data pointer.
    /// </summary>
    internal static unsafe gg* cck(gf* self)
    {
        return (gg*)*(int*)((ulong)(nint)self + 28uL);
    }

    internal static unsafe void cct(gi.Pair* self)
    {
        des((eb*)self);
    }

    /// <summary>
    /// Assignment for a gg vector: frees the buffer, resets the count and appends every 36-byte
    /// pair of other with ccw.
    /// </summary>
    internal static unsafe gg* ccu(gg* self, gg* other)
    {
        free(*(int*)((ulong)(nint)self + 4uL));
        *(int*)((ulong)(nint)self + 4uL) = 0;
        *(int*)self = 0;
        for (uint index = 0u; index < *(uint*)other; index++)
        {
            ccw(self, (gi.Pair*)((int)(index * 36) + *(int*)((ulong)(nint)other + 4uL)));
        }

        return self;
    }

    /// <summary>
    /// Passes each of the count pairs to ced with 0, then frees the buffer.
    /// </summary>
    internal static unsafe void ccv(gg* self)
    {
        for (uint index = 0u; index < *(uint*)self; index++)
        {
            ced((int)(index * 36) + *(int*)((ulong)(nint)self + 4uL), 0u);
        }

        free(*(int*)((ulong)(nint)self + 4uL));
    }

    /// <summary>
    /// Appends a 36-byte pair and returns its index, growing in blocks of five like bwa. For
    /// example, count 10 reallocates to 15 * 36 = 540 bytes and constructs slots 10 to 14 with cec
    /// before copying into slot 10.
    /// </summary>
    internal static unsafe uint ccw(gg* self, gi.Pair* pair)
    {
        uint count;
        if (*(uint*)self % 5 == 0)
        {
            *(int*)((ulong)(nint)self + 4uL) = (int)realloc(*(int*)((ulong)(nint)self + 4uL), (*(uint*)self + 5) * 36);
            count = *(uint*)self;
            uint slot = count;
            if (slot < count + 5)
            {
                uint offset = (uint)(int)slot * 36u;
                do
                {
                    cec(*(int*)((ulong)(nint)self + 4uL) + (int)offset);
                    slot++;
                    offset += 36;
                }
                while (slot < *(uint*)self + 5);
            }
        }

        uint last = *(uint*)self;
        int element = (int)last * 36 + *(int*)((ulong)(nint)self + 4uL);
        *(int*)self = (int)last + 1;
        ccy((gi.Pair*)element, pair);
        return (uint)(*(int*)self - 1);
    }

    /// <summary>
    /// Copies the string at offset 0 through buq and the single byte at offset 32 directly.
    /// </summary>
    internal static unsafe gi.Pair* ccy(gi.Pair* self, gi.Pair* other)
    {
        buq((eb*)self, (eb*)other);
        *(byte*)((ulong)(nint)self + 32uL) = *(byte*)((ulong)(nint)other + 32uL);
        return self;
    }

    /// <summary>
    /// Returns the address of a 4-byte element slot when 0 &lt;= nIndex &lt; count (offset 8). Any
    /// other index raises an invalid-argument exception instead.
    /// </summary>
    internal static unsafe CDynDialogItemEx** cda(fd* self, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((ulong)(nint)self + 8L))
        {
            return (CDynDialogItemEx**)(nIndex * 4 + *(int*)((ulong)(nint)self + 4uL));
        }

        AfxThrowInvalidArgException();
        return (CDynDialogItemEx**)0L;
    }

    /// <summary>
    /// Moves nCount element pointers of 4 bytes each between memory and the archive, and a null
    /// array with a non-zero count throws. When mode bit 0 is clear the bytes go to dyu; otherwise
    /// they come from cfi. Both paths use chunks of at most 536870911 entries, so a chunk's byte
    /// size of at most 2147483644 stays within a signed 32-bit int.
    /// </summary>
    internal static unsafe void cdc(CArchive* ar, CDynDialogItemEx** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        if ((*(int*)((ulong)(nint)ar + 24L) & 1) == 0)
        {
            uint remaining = (uint)nCount;
            CDynDialogItemEx** cursor = pElements;
            // A zero count skips the loop, so dyu is never called.
            if ((uint)nCount > 0)
            {
                do
                {
                    uint chunk;
                    if (remaining < 536870911)
                    {
                        chunk = remaining;
                    }
                    else
                    {
                        chunk = 536870911u;
                    }

                    dyu(ar, cursor, chunk * 4u);
                    remaining -= chunk;
                    cursor = (CDynDialogItemEx**)(chunk * 4u + (uint)(int)cursor);
                }
                while (remaining > 0);
            }

            return;
        }

        uint left = (uint)nCount;
        CDynDialogItemEx** position = pElements;
        if ((uint)nCount <= 0)
        {
            return;
        }

        do
        {
            uint part;
            if (left < 536870911)
            {
                part = left;
            }
            else
            {
                part = 536870911u;
            }

            uint byteCount = part * 4u;
            cfi(ar, position, byteCount);
            left -= part;
            position = (CDynDialogItemEx**)((uint)(int)position + byteCount);
        }
        while (left > 0);
    }

    /// <summary>
    /// Appends to a gf array exactly as bwf does: clears offset 12, grows by the step when full or
    /// empty, raises the count, copies with ccu and returns the new index.
    /// </summary>
    internal static unsafe uint cde(gf* self, gg* item)
    {
        *(sbyte*)((ulong)(nint)self + 12uL) = 0;
        uint capacity = *(uint*)((ulong)(nint)self + 24uL);
        if (capacity <= *(uint*)((ulong)(nint)self + 16uL) || *(int*)((ulong)(nint)self + 28uL) == 0)
        {
            cdg(self, *(uint*)((ulong)(nint)self + 20uL) + capacity);
        }

        uint count = *(uint*)((ulong)(nint)self + 16uL);
        int slot = (int)count * 8 + *(int*)((ulong)(nint)self + 28uL);
        *(int*)((ulong)(nint)self + 16uL) = (int)count + 1;
        ccu((gg*)slot, item);
        return (uint)(*(int*)((ulong)(nint)self + 16uL) - 1);
    }

    /// <summary>
    /// Sets the count, raising capacity through cdg to exactly newLen when needed; capacity is
    /// never reduced.
    /// </summary>
    internal static unsafe void cdf(gf* self, uint newLen)
    {
        if (*(uint*)((ulong)(nint)self + 24uL) < newLen)
        {
            cdg(self, newLen);
        }

        *(int*)((ulong)(nint)self + 16uL) = (int)newLen;
    }
}
