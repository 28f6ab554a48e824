internal partial class Module1 {
    /// <summary>
    /// Resizes an array of 8-byte elements to newSize slots. The layout here is shared by every
    /// array in this class: the byte at 4 is a flag that, when zero, makes the array construct and
    /// destroy elements; the int at byte 16 is the used count, byte 20 the growth step, byte 24 the
    /// capacity and byte 28 the buffer address. The count is clamped so it never exceeds the new
    /// capacity.
    /// </summary>
    internal static unsafe void clw(VidLib.hj* self, uint newSize) {
        int* capacity = (int*)((byte*)self + 24);
        int* data = (int*)((byte*)self + 28);
        // Elements are destroyed only when the flag at byte 4 is zero; otherwise the slots are
        // treated as plain memory.
        if (*((byte*)self + 4) == 0) {
            // When shrinking, slots newSize through capacity-1 are destroyed before the buffer is
            // cut. For example, capacity 4 and newSize 2 destroys slots 2 and 3. When growing,
            // this loop runs zero times.
            for (uint index = newSize; (int)index < *capacity; index++) {
                cjx((VidLib.hk*)((int)(index * 8) + *data));
            }
        }
        // A size of zero releases the whole buffer, passing the old capacity, and leaves the
        // address null instead of reallocating.
        if (newSize == 0) {
            cly(*data, (uint)*capacity);
            *data = 0;
        } else {
            *data = cnt(*data, newSize, (uint)*capacity, 764);
        }
        // If a buffer exists, slots below the old capacity already hold constructed elements, so
        // only the new tail is built; growing from 4 to 8 constructs slots 4 to 7. A null buffer
        // means nothing survived, so construction starts at zero.
        uint constructed = *data != 0 ? (uint)*capacity : 0;
        if (*((byte*)self + 4) == 0) {
            for (uint index = constructed; (int)index < (int)newSize; index++) {
                cmb((VidLib.hk*)((int)(index * 8) + *data));
            }
        }
        *capacity = (int)newSize;
        // Clamps the count so that shrinking below the number of used items cannot leave the count
        // pointing past the buffer.
        if ((uint)*((int*)self + 4) > newSize) {
            *((int*)self + 4) = (int)newSize;
        }
    }

    /// <summary>
    /// Destroys one element in place by delegating to cjx, the same call the resize loop uses.
    /// </summary>
    internal static unsafe void cma(VidLib.hk* pointer) {
        cjx(pointer);
    }

    /// <summary>
    /// Constructs an element in place by zeroing both of its ints; a null pointer is skipped. The
    /// flag stays false only if the body throws, and in that case delete is called with the slot.
    /// </summary>
    internal static unsafe void cmb(VidLib.hk* pointer) {
        bool constructed = false;
        try {
            if (pointer != null) {
                *((int*)pointer) = 0;
                *((int*)pointer + 1) = 0;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete(pointer, pointer);
            }
        }
    }

    /// <summary>
    /// Passes the element's 8 raw bytes to dnv, so two elements with identical bytes give the same
    /// result.
    /// </summary>
    internal static unsafe uint cmf(VidLib.hk* item) {
        return dnv((byte*)item, 8);
    }

    /// <summary>
    /// Consumes one unit of the counter at byte 8. When it is positive, it decrements it and
    /// returns true; otherwise it leaves it unchanged and returns false, so this call never drives
    /// the counter below zero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cmj(VidLib.hs* self) {
        int count = *((int*)self + 2);
        if (count > 0) {
            *((int*)self + 2) = count - 1;
            return true;
        }
        return false;
    }

    internal static unsafe int cmo(VidLib.hs* self) {
        return *((int*)self + 2);
    }

    /// <summary>
    /// Uses the same guarded in-place construction as cmb, with cmv doing the work.
    /// </summary>
    internal static unsafe void cmq(VidLib.hb.Pair* pointer) {
        bool constructed = false;
        try {
            if (pointer != null) {
                cmv(pointer);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete(pointer, pointer);
            }
        }
    }

    /// <summary>
    /// Uses the same guarded construction pattern, with cmx doing the work.
    /// </summary>
    internal static unsafe void cmr(VidLib.hc.Pair* pointer) {
        bool constructed = false;
        try {
            if (pointer != null) {
                cmx(pointer);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete(pointer, pointer);
            }
        }
    }

    /// <summary>
    /// Runs des on the object, then frees its memory only when bit 0 of flags is set; either way
    /// the original address is returned.
    /// </summary>
    internal static unsafe void* cms(VidLib.hb.Pair* self, uint flags) {
        des((VidLib.eb*)self);
        if ((flags & 1) != 0) {
            delete((void*)self);
        }
        return self;
    }

    internal static unsafe void* cmt(VidLib.hc.Pair* self, uint flags) {
        des((VidLib.eb*)self);
        if ((flags & 1) != 0) {
            delete((void*)self);
        }
        return self;
    }

    /// <summary>
    /// Copy-constructs self from other. Self's count at byte 0 and buffer address at byte 4 are
    /// zeroed first, then every element of other is passed to cjv in order. Elements are 36 bytes
    /// apart, so element i sits at buffer + 36*i.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe VidLib.hg* cmu(VidLib.hg* self, VidLib.hg* other) {
        *((int*)self) = 0;
        *((int*)self + 1) = 0;
        uint index = 0;
        if (0 < (uint)*((int*)other)) {
            int* items = (int*)((byte*)other + 4);
            int offset = 0;
            do {
                cjv(self, *items + offset);
                ++index;
                offset += 36;
            } while (index < (uint)*((int*)other));
        }
        return self;
    }

    /// <summary>
    /// Works the same way as cmu for this type, passing each 36-byte element to cjy.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe VidLib.hk* cmw(VidLib.hk* self, VidLib.hk* other) {
        *((int*)self) = 0;
        *((int*)self + 1) = 0;
        uint index = 0;
        if (0 < (uint)*((int*)other)) {
            int* items = (int*)((byte*)other + 4);
            int offset = 0;
            do {
                cjy(self, *items + offset);
                ++index;
                offset += 36;
            } while (index < (uint)*((int*)other));
        }
        return self;
    }

    /// <summary>
    /// Three-way compare of 32 bytes read as signed values, where the first differing byte decides.
    /// Unlike cob, which uses memcmp and treats bytes as unsigned, this function reads byte 0x80 as
    /// -128, so it sorts before 0x01; the two functions can order the same pair differently.
    /// </summary>
    internal static unsafe int cna(VidLib.eb* first, VidLib.eb* second) {
        sbyte* left = (sbyte*)first;
        sbyte* right = (sbyte*)second;
        for (int index = 0; index < 32; index++) {
            if (left[index] < right[index]) {
                return -1;
            }
            if (left[index] > right[index]) {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Sets up a buffer of newSize 8-byte elements, storing the capacity and allocating through
    /// cni. It neither releases an earlier buffer nor changes the count, so it suits an array whose
    /// buffer fields are still empty. When the flag at byte 4 is zero, each slot is built by clf.
    /// </summary>
    internal static unsafe void cnh(VidLib.hf* self, uint newSize) {
        *((int*)self + 6) = (int)newSize;
        if (newSize == 0) {
            *((int*)self + 7) = 0;
        } else {
            *((int*)self + 7) = cni(newSize, 0, 742);
            if (*((byte*)self + 4) == 0) {
                for (uint index = 0; (int)index < (int)newSize; index++) {
                    clf((int)(index * 8) + *((int*)self + 7));
                }
            }
        }
    }

    /// <summary>
    /// Puts the array in its empty state. The field at byte 8 gets ahy, the three flag bytes are
    /// cleared so elements will be constructed, and buffer, capacity and count are all zero.
    /// </summary>
    internal static unsafe void cnk(VidLib.hf* self) {
        *((int*)self + 2) = ahy;
        *((sbyte*)self + 4) = 0;
        *((sbyte*)self + 13) = 0;
        *((sbyte*)self + 12) = 0;
        *((int*)self + 7) = 0;
        *((int*)self + 6) = 0;
        *((int*)self + 4) = 0;
    }

    /// <summary>
    /// Works like cnh for the hk array, constructing each slot with cmb.
    /// </summary>
    internal static unsafe void cnr(VidLib.hj* self, uint newSize) {
        *((int*)self + 6) = (int)newSize;
        if (newSize == 0) {
            *((int*)self + 7) = 0;
        } else {
            *((int*)self + 7) = cns(newSize, 0, 742);
            if (*((byte*)self + 4) == 0) {
                for (uint index = 0; (int)index < (int)newSize; index++) {
                    cmb((VidLib.hk*)((int)(index * 8) + *((int*)self + 7)));
                }
            }
        }
    }

    /// <summary>
    /// Sets the same empty state as cnk, with ahz stored at byte 8.
    /// </summary>
    internal static unsafe void cnu(VidLib.hj* self) {
        *((int*)self + 2) = ahz;
        *((sbyte*)self + 4) = 0;
        *((sbyte*)self + 13) = 0;
        *((sbyte*)self + 12) = 0;
        *((int*)self + 7) = 0;
        *((int*)self + 6) = 0;
        *((int*)self + 4) = 0;
    }

    /// <summary>
    /// Orders by memcmp over the full 32 bytes, comparing bytes as unsigned.
    /// </summary>
    internal static unsafe int cob(VidLib.eb* first, VidLib.eb* second) {
        return memcmp(first, second, 32);
    }

    internal static unsafe int cod(VidLib.hg* first, VidLib.hg* second) {
        return memcmp(first, second, 8);
    }

    /// <summary>
    /// Less-than test over 8 bytes, used by cof to pick a median.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool coe(VidLib.hg* first, VidLib.hg* second) {
        return memcmp(first, second, 8) < 0;
    }

    /// <summary>
    /// Returns the median of three using at most three comparisons. For values 1, 3, 2 in that
    /// order: 1&lt;3 is true, 3&lt;2 is false and 1&lt;2 is true, so third (2) is returned. Ties go
    /// to the else branch and still yield one of the equal items.
    /// </summary>
    internal static unsafe VidLib.hg* cof(VidLib.hg* first, VidLib.hg* second, VidLib.hg* third) {
        if (coe(first, second)) {
            if (coe(second, third)) {
                return second;
            }
            if (coe(first, third)) {
                return third;
            }
            return first;
        } else {
            if (coe(first, third)) {
                return first;
            }
            if (coe(second, third)) {
                return third;
            }
            return second;
        }
    }

    /// <summary>
    /// Median of three like cof, but each comparison goes through cog with the given comparer.
    /// </summary>
    internal static unsafe VidLib.hg* coi(VidLib.hv* comparer, VidLib.hg* first, VidLib.hg* second, VidLib.hg* third) {
        if (cog(comparer, first, second)) {
            if (cog(comparer, second, third)) {
                return second;
            }
            if (cog(comparer, first, third)) {
                return third;
            }
            return first;
        } else {
            if (cog(comparer, first, third)) {
                return first;
            }
            if (cog(comparer, second, third)) {
                return third;
            }
            return second;
        }
    }

    /// <summary>
    /// Orders the 8 bytes by memcmp, comparing bytes as unsigned.
    /// </summary>
    internal static unsafe int coj(VidLib.hk* first, VidLib.hk* second) {
        return memcmp(first, second, 8);
    }

    /// <summary>
    /// Less-than test for hk, used by col.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cok(VidLib.hk* first, VidLib.hk* second) {
        return memcmp(first, second, 8) < 0;
    }

    /// <summary>
    /// Median of three for hk, using the same decision tree as cof.
    /// </summary>
    internal static unsafe VidLib.hk* col(VidLib.hk* first, VidLib.hk* second, VidLib.hk* third) {
        if (cok(first, second)) {
            if (cok(second, third)) {
                return second;
            }
            if (cok(first, third)) {
                return third;
            }
            return first;
        } else {
            if (cok(first, third)) {
                return first;
            }
            if (cok(second, third)) {
                return third;
            }
            return second;
        }
    }

    /// <summary>
    /// Median of three for hk, with each comparison made by com using the comparer.
    /// </summary>
    internal static unsafe VidLib.hk* coo(VidLib.hx* comparer, VidLib.hk* first, VidLib.hk* second, VidLib.hk* third) {
        if (com(comparer, first, second)) {
            if (com(comparer, second, third)) {
                return second;
            }
            if (com(comparer, first, third)) {
                return third;
            }
            return first;
        } else {
            if (com(comparer, first, third)) {
                return first;
            }
            if (com(comparer, second, third)) {
                return third;
            }
            return second;
        }
    }

    /// <summary>
    /// The comparer is never read; the result is the memcmp order of the 32-byte items that first
    /// and second point to.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cop(VidLib.ic* comparer, VidLib.eb** first, VidLib.eb** second) {
        return memcmp(*first, *second, 32) < 0;
    }

    /// <summary>
    /// Less-than test through cor, which receives the comparer and both pointer-to-pointer
    /// arguments unchanged.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool coq(VidLib.id* comparer, VidLib.eb** first, VidLib.eb** second) {
        return cor(comparer, first, second) < 0;
    }

    /// <summary>
    /// Signed byte-by-byte compare of 8 bytes; it differs from cod the same way cna differs from
    /// cob.
    /// </summary>
    internal static unsafe int coy(VidLib.hg* first, VidLib.hg* second) {
        sbyte* left = (sbyte*)first;
        sbyte* right = (sbyte*)second;
        for (int index = 0; index < 8; index++) {
            if (left[index] < right[index]) {
                return -1;
            }
            if (left[index] > right[index]) {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same signed compare for hk, which can disagree with coj on bytes at or above 0x80.
    /// </summary>
    internal static unsafe int cpf(VidLib.hk* first, VidLib.hk* second) {
        sbyte* left = (sbyte*)first;
        sbyte* right = (sbyte*)second;
        for (int index = 0; index < 8; index++) {
            if (left[index] < right[index]) {
                return -1;
            }
            if (left[index] > right[index]) {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Equality test over 32 bytes. Only memcmp's zero result matters, so signedness has no effect
    /// here.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cpm(VidLib.eb* first, VidLib.eb* second) {
        return memcmp(first, second, 32) == 0;
    }

    /// <summary>
    /// Byte equality of two 8-byte values.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cpo(VidLib.hg* first, VidLib.hg* second) {
        return memcmp(first, second, 8) == 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cpq(VidLib.hk* first, VidLib.hk* second) {
        return memcmp(first, second, 8) == 0;
    }

    /// <summary>
    /// Returns the median of three pointers, ordered by cop on the items they point to. The result
    /// is always one of the three argument pointers.
    /// </summary>
    internal static unsafe VidLib.eb** cps(VidLib.ic* comparer, VidLib.eb** first, VidLib.eb** second, VidLib.eb** third) {
        if (cop(comparer, first, second)) {
            if (cop(comparer, second, third)) {
                return second;
            }
            if (cop(comparer, first, third)) {
                return third;
            }
            return first;
        } else {
            if (cop(comparer, first, third)) {
                return first;
            }
            if (cop(comparer, second, third)) {
                return third;
            }
            return second;
        }
    }

    /// <summary>
    /// Same median selection as cps, ordered by coq.
    /// </summary>
    internal static unsafe VidLib.eb** cpt(VidLib.id* comparer, VidLib.eb** first, VidLib.eb** second, VidLib.eb** third) {
        if (coq(comparer, first, second)) {
            if (coq(comparer, second, third)) {
                return second;
            }
            if (coq(comparer, first, third)) {
                return third;
            }
            return first;
        } else {
            if (coq(comparer, first, third)) {
                return first;
            }
            if (coq(comparer, second, third)) {
                return third;
            }
            return second;
        }
    }

    /// <summary>
    /// Filters an address value by its low byte, which the code names firstOctet. A zero address
    /// and low byte 255 always fail, and low byte 0 fails unless wantNet is set. When wantPrivate
    /// is false, four further groups are rejected. Every other value returns true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool cqc(uint address, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool wantNet, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool wantPrivate) {
        if (address == 0) {
            return false;
        }
        uint firstOctet = address & 0xFF;
        if (firstOctet == 255) {
            return false;
        }
        if (firstOctet == 0 && !wantNet) {
            return false;
        }
        if (!wantPrivate) {
            // The mask 0xF0FF keeps the low byte plus the upper four bits of the second byte, so
            // all sixteen second-byte values sharing those bits match this one test.
            if ((address & 0xF0FF) == 4268) {
                return false;
            }
            // This mask keeps the two low bytes whole, so only an exact two-byte match is
            // rejected.
            if ((address & 0xFFFF) == 43200) {
                return false;
            }
            if (firstOctet == 10) {
                return false;
            }
            if (firstOctet == 127) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Accepts exactly 17 characters; any other length fails before a character is read.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cqg(std.bl* sMAC) {
        if (eac(sMAC) != 17) {
            return false;
        }
        int i = 0;
        do {
            // Positions 2, 5, 8, 11 and 14 (where i % 3 == 2) must hold character code 58, a
            // colon. Every other position must pass isxdigit, which accepts upper- and lower-case
            // hex. Text using dashes therefore fails.
            int position = i % 3;
            if (position == 2) {
                if (*eah(sMAC, (uint)i) != 58) {
                    return false;
                }
            } else if (isxdigit(*eah(sMAC, (uint)i)) == 0) {
                return false;
            }
            ++i;
        } while (i < 17);
        return true;
    }

    /// <summary>
    /// Fills result through cql when cqk reports true and through cqr otherwise, returning that
    /// call's result.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cqj(VidLib.jk* result) {
        if (cqk()) {
            return cql(result);
        }
        return cqr(result);
    }

    /// <summary>
    /// Maps a numeric adapter type to a compact code in the first int. The values 1, 6, 9, 15, 23,
    /// 24 and 28 become 0 through 6 in that order, and any other value becomes 7.
    /// </summary>
    internal static unsafe void cqn(VidLib.NetInterface* self, uint newType) {
        switch (newType) {
            case 1:
                *((int*)self) = 0;
                break;
            case 6:
                *((int*)self) = 1;
                break;
            case 9:
                *((int*)self) = 2;
                break;
            case 15:
                *((int*)self) = 3;
                break;
            case 23:
                *((int*)self) = 4;
                break;
            case 24:
                *((int*)self) = 5;
                break;
            case 28:
                *((int*)self) = 6;
                break;
            default:
                *((int*)self) = 7;
                break;
        }
    }

    /// <summary>
    /// Stores a status in the second int: 0 to 5 are kept as they are, and every other value
    /// collapses to 6.
    /// </summary>
    internal static unsafe void cqo(VidLib.NetInterface* self, uint status) {
        switch (status) {
            case 0:
                *((int*)self + 1) = 0;
                break;
            case 1:
                *((int*)self + 1) = 1;
                break;
            case 2:
                *((int*)self + 1) = 2;
                break;
            case 3:
                *((int*)self + 1) = 3;
                break;
            case 4:
                *((int*)self + 1) = 4;
                break;
            case 5:
                *((int*)self + 1) = 5;
                break;
            default:
                *((int*)self + 1) = 6;
                break;
        }
    }

    /// <summary>
    /// Assignment that returns self. Copying onto itself is skipped, so cqw never receives
    /// identical source and target.
    /// </summary>
    internal static unsafe VidLib.dh* cqv(VidLib.dh* self, VidLib.dh* source) {
        if (source == self) {
            return self;
        }
        cqw((VidLib.bo*)self, (VidLib.bo*)source);
        return self;
    }

    /// <summary>
    /// Appends a copy of item and returns its index, after clearing byte 12. When the buffer is
    /// full or absent, the array grows by the step at byte 20; capacity 4, count 4 and step 8
    /// resize to 12. The slot is count*88 bytes in, and the count is raised before copying, so the
    /// result is the new count minus one.
    /// </summary>
    internal static unsafe uint cqy(VidLib.jk* self, VidLib.NetInterface* item) {
        *((sbyte*)self + 12) = 0;
        uint capacity = (uint)*((int*)self + 6);
        if (capacity <= (uint)*((int*)self + 4) || *((int*)self + 7) == 0) {
            crb(self, (uint)*((int*)self + 5) + capacity);
        }
        uint count = (uint)*((int*)self + 4);
        int slot = (int)count * 88 + *((int*)self + 7);
        *((int*)self + 4) = (int)count + 1;
        cqz((VidLib.NetInterface*)slot, item);
        return (uint)(*((int*)self + 4) - 1);
    }

    /// <summary>
    /// Copies one 88-byte adapter record. The first six ints are copied directly, then the two dh
    /// members at bytes 24 and 56 go through cqv, which leaves 32 bytes for each.
    /// </summary>
    internal static unsafe VidLib.NetInterface* cqz(VidLib.NetInterface* self, VidLib.NetInterface* other) {
        *((int*)self) = *((int*)other);
        *((int*)self + 1) = *((int*)other + 1);
        *((int*)self + 2) = *((int*)other + 2);
        *((int*)self + 3) = *((int*)other + 3);
        *((int*)self + 4) = *((int*)other + 4);
        *((int*)self + 5) = *((int*)other + 5);
        cqv((VidLib.dh*)((byte*)self + 24), (VidLib.dh*)((byte*)other + 24));
        cqv((VidLib.dh*)((byte*)self + 56), (VidLib.dh*)((byte*)other + 56));
        return self;
    }

    /// <summary>
    /// Sets up a buffer of newSize single bytes through crg, zeroing each byte when the flag at
    /// byte 4 is zero. As with cnh, the count and any earlier buffer are left untouched.
    /// </summary>
    internal static unsafe void cra(VidLib.bo* self, uint newSize) {
        *((int*)self + 6) = (int)newSize;
        if (newSize == 0) {
            *((int*)self + 7) = 0;
        } else {
            *((int*)self + 7) = crg(newSize, 0, 742);
            if (*((byte*)self + 4) == 0) {
                for (uint index = 0; (int)index < (int)newSize; index++) {
                    sbyte* item = (sbyte*)(*((int*)self + 7) + (int)index);
                    if (item != null) {
                        *item = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resizes the adapter array the way clw does for 8-byte items, but with 88-byte slots
    /// destroyed by cqm and built by cre.
    /// </summary>
    internal static unsafe void crb(VidLib.jk* self, uint newSize) {
        int* capacity = (int*)((byte*)self + 24);
        int* data = (int*)((byte*)self + 28);
        if (*((byte*)self + 4) == 0) {
            // The offset starts at the first slot to drop, newSize*88, and advances one record for
            // each destroyed slot.
            int offset = (int)newSize * 88;
            for (uint index = newSize; (int)index < *capacity; index++) {
                cqm((VidLib.NetInterface*)(offset + *data));
                offset += 88;
            }
        }
        if (newSize == 0) {
            crc(*data, (uint)*capacity);
            *data = 0;
        } else {
            *data = crf(*data, newSize, (uint)*capacity, 764);
        }
        // As in clw, only slots past the old capacity need building when a buffer exists.
        uint constructed = *data != 0 ? (uint)*capacity : 0;
        if (*((byte*)self + 4) == 0) {
            for (uint index = constructed; (int)index < (int)newSize; index++) {
                cre((VidLib.NetInterface*)((int)index * 88 + *data));
            }
        }
        *capacity = (int)newSize;
        if ((uint)*((int*)self + 4) > newSize) {
            *((int*)self + 4) = (int)newSize;
        }
    }

    /// <summary>
    /// Destroys one adapter record in place through cqm.
    /// </summary>
    internal static unsafe void crd(VidLib.NetInterface* pointer) {
        cqm(pointer);
    }

    /// <summary>
    /// Guarded in-place construction through cqb. A null pointer is skipped, and if the body
    /// throws, delete is called with the slot.
    /// </summary>
    internal static unsafe void cre(VidLib.NetInterface* pointer) {
        bool constructed = false;
        try {
            if (pointer != null) {
                cqb(pointer);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete(pointer, pointer);
            }
        }
    }

    /// <summary>
    /// Constructs a byte in place by setting a non-null slot to zero.
    /// </summary>
    internal static unsafe void cri(sbyte* pointer) {
        if (pointer != null) {
            *pointer = 0;
        }
    }

    /// <summary>
    /// Resizes a byte array like clw, except bytes need no destruction, so there is no loop over
    /// dropped slots. New bytes from the old capacity up are zeroed when byte 4 is zero, and the
    /// count is clamped.
    /// </summary>
    internal static unsafe void crj(VidLib.bo* self, uint newSize) {
        byte* noConstruct = (byte*)self + 4;
        int* capacity = (int*)((byte*)self + 24);
        int* data = (int*)((byte*)self + 28);
        if (newSize == 0) {
            crl(*data, (uint)*capacity);
            *data = 0;
        } else {
            *data = crh(*data, newSize, (uint)*capacity, 764);
        }
        uint constructed = *data != 0 ? (uint)*capacity : 0;
        if (*noConstruct == 0) {
            for (uint index = constructed; (int)index < (int)newSize; index++) {
                sbyte* item = (sbyte*)(*data + (int)index);
                if (item != null) {
                    *item = 0;
                }
            }
        }
        *capacity = (int)newSize;
        if ((uint)*((int*)self + 4) > newSize) {
            *((int*)self + 4) = (int)newSize;
        }
    }

    /// <summary>
    /// Unpacks 32-bit words into bytes in little-endian order, low byte first. Whole words are
    /// always written: len 5 gives ((5-1)&gt;&gt;2)+1 = 2 words, so 8 output bytes and 2 input
    /// words are touched. A len of 0 does nothing.
    /// </summary>
    internal static unsafe void crr(byte* output, uint* input, uint len) {
        if (0 < len) {
            uint words = ((len - 1) >> 2) + 1;
            for (uint word = 0; word < words; word++) {
                uint value = input[word];
                output[0] = (byte)value;
                output[1] = (byte)(value >> 8);
                output[2] = (byte)(value >> 16);
                output[3] = (byte)(value >> 24);
                output += 4;
            }
        }
    }

    /// <summary>
    /// Inverse of crr: each group of four bytes becomes one word with input[0] as the low byte, so
    /// 01 02 03 04 gives 0x04030201. Input is read in whole groups of four, rounding len up the
    /// same way.
    /// </summary>
    internal static unsafe void crs(uint* output, byte* input, uint len) {
        if (0 < len) {
            uint words = ((len - 1) >> 2) + 1;
            for (uint word = 0; word < words; word++) {
                *output = (uint)(((input[3] << 8 | input[2]) << 8 | input[1]) << 8 | input[0]);
                output++;
                input += 4;
            }
        }
    }

    /// <summary>
    /// Runs dxk on the code's leading ATL.bk member and returns the same pointer.
    /// </summary>
    internal static unsafe NP16License.ApplicationCode* crm(NP16License.ApplicationCode* self) {
        dxk((ATL.bk*)self);
        return self;
    }

    /// <summary>
    /// Runs dyp on the code's leading ATL.bk member.
    /// </summary>
    internal static unsafe void cry(NP16License.ApplicationCode* self) {
        dyp((ATL.bk*)self);
    }

    /// <summary>
    /// Stores the two flags as bools at bytes 10 and 11.
    /// </summary>
    internal static unsafe void csa(NP16License* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool moduleLoader, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool nonModuleLoader) {
        *(bool*)((byte*)self + 10) = moduleLoader;
        *(bool*)((byte*)self + 11) = nonModuleLoader;
    }

    /// <summary>
    /// Sets the int at byte 28 to -1 and always returns 0.
    /// </summary>
    internal static unsafe int csb(NP16License* self) {
        *((int*)self + 7) = -1;
        return 0;
    }

    /// <summary>
    /// Records the application code and version. When the code text, compared by csk, and both
    /// version numbers already match, nothing changes, so repeated calls with the same values keep
    /// the state at bytes 4 and 8. Any difference copies the code through dyk, stores the versions
    /// at bytes 16 and 20, clears byte 8 and sets the int at byte 4 to -1.
    /// </summary>
    internal static unsafe void csd(NP16License* self, ATL.bk* applicationCode, int verMajor, int verMinor) {
        if (!csk((ATL.bk*)((byte*)self + 12), applicationCode)
            || *((int*)self + 4) != verMajor
            || *((int*)self + 5) != verMinor) {
            dyk((ATL.bk*)((byte*)self + 12), applicationCode);
            *((int*)self + 4) = verMajor;
            *((int*)self + 5) = verMinor;
            *((sbyte*)self + 8) = 0;
            *((int*)self + 1) = -1;
        }
    }

    /// <summary>
    /// Two codes match when their ints at byte 8 are equal and their texts compare equal. The int
    /// is checked first, so a mismatch there skips the text comparison.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool csh(NP16License.ApplicationCode* self, NP16License.ApplicationCode* ac) {
        if (*((int*)self + 2) != *((int*)ac + 2)) {
            return false;
        }
        return csk((ATL.bk*)self, (ATL.bk*)ac);
    }

    /// <summary>
    /// Linear search of the keeper's code list, with the count at byte 16, the buffer address at
    /// byte 60 and entries 12 bytes apart. It returns true at the first entry csh matches, and
    /// false for an empty list.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool csi(NP16License.LicenseKeeper* self, NP16License.ApplicationCode* application) {
        uint i = 0;
        if (0 < (uint)*((int*)self + 4)) {
            int* codes = (int*)((byte*)self + 60);
            int offset = 0;
            do {
                NP16License.ApplicationCode* code = (NP16License.ApplicationCode*)(offset + *codes);
                if (csh(application, code)) {
                    return true;
                }
                ++i;
                offset += 12;
            } while (i < (uint)*((int*)self + 4));
        }
        return false;
    }

    /// <summary>
    /// Text equality: eaa compares str1 with the value dyn returns for str2, and only a zero result
    /// counts as equal.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool csk(ATL.bk* str1, ATL.bk* str2) {
        return eaa(str1, dyn((ATL.bm*)str2)) == 0;
    }

    /// <summary>
    /// Frees the pointer array through cui with its capacity, if a buffer exists, then zeroes
    /// buffer, count and capacity. The stored pointers themselves are never visited.
    /// </summary>
    internal static unsafe void csu(VidLib.kc* self) {
        uint data = (uint)*((int*)self + 7);
        if (data != 0) {
            cui(data, (uint)*((int*)self + 6));
        }
        *((int*)self + 7) = 0;
        *((int*)self + 4) = 0;
        *((int*)self + 6) = 0;
    }

    /// <summary>
    /// Returns the address of a 4-byte slot. A negative index counts back from the count, so -1
    /// with count 5 gives slot 4. No range check is made, so the caller must keep the index within
    /// the buffer.
    /// </summary>
    internal static unsafe NpLicenseSystem** cte(VidLib.kc* self, int index) {
        int position;
        if (index < 0) {
            position = *((int*)self + 4) + index;
        } else {
            position = index;
        }
        return (NpLicenseSystem**)(position * 4 + *((int*)self + 7));
    }

    /// <summary>
    /// Returns the raw buffer address at byte 28.
    /// </summary>
    internal static unsafe NpLicenseSystem** ctf(VidLib.kc* self) {
        return *(NpLicenseSystem***)((byte*)self + 28);
    }

    /// <summary>
    /// Appends a copy of an application code the way cqy does for adapters, using 12-byte slots
    /// filled through cue, and returns the new index.
    /// </summary>
    internal static unsafe uint ctj(VidLib.ke* self, NP16License.ApplicationCode* item) {
        *((sbyte*)self + 12) = 0;
        uint capacity = (uint)*((int*)self + 6);
        if (capacity <= (uint)*((int*)self + 4) || *((int*)self + 7) == 0) {
            cuz(self, (uint)*((int*)self + 5) + capacity);
        }
        uint count = (uint)*((int*)self + 4);
        int slot = (int)count * 12 + *((int*)self + 7);
        *((int*)self + 4) = (int)count + 1;
        cue((NP16License.ApplicationCode*)slot, item);
        return (uint)(*((int*)self + 4) - 1);
    }

    /// <summary>
    /// Assigns value at index, extending the array when the position is at or past the count;
    /// negative indexes count back from the count. With count 3, capacity 4, step 4 and index 5,
    /// position 5 is past the count and position+1 = 6 reaches the capacity. The array therefore grows
    /// to 5+4+1 = 10, the count becomes 6 and slot 5 receives the value.
    /// </summary>
    internal static unsafe void ctm(VidLib.ke* self, int index, NP16License.ApplicationCode* value) {
        int position;
        if (index < 0) {
            position = *((int*)self + 4) + index;
        } else {
            position = index;
        }
        int count = *((int*)self + 4);
        if ((uint)position >= (uint)count) {
            if ((uint)(position + 1) >= (uint)*((int*)self + 6)) {
                int growTo;
                if (index < 0) {
                    growTo = count + index;
                } else {
                    growTo = index;
                }
                cuz(self, (uint)(growTo + *((int*)self + 5) + 1));
            }
            int last;
            if (index < 0) {
                last = *((int*)self + 4) + index;
            } else {
                last = index;
            }
            *((int*)self + 4) = last + 1;
        }
        int target;
        // For a non-negative index the target is the index itself; a negative index inside the
        // current count, such as -1 with count 3, selects slot 2.
        if (index < 0) {
            target = *((int*)self + 4) + index;
        } else {
            target = index;
        }
        cue((NP16License.ApplicationCode*)(target * 12 + *((int*)self + 7)), value);
    }

    /// <summary>
    /// Releases the application-code array. When byte 4 is zero, every slot up to the capacity, not
    /// just the used count, is destroyed through cvu with flags 0, matching the resize routines
    /// here that build every slot up to capacity. The buffer is then freed with its capacity. All
    /// three fields are zeroed even when no buffer exists.
    /// </summary>
    internal static unsafe void ctp(VidLib.ke* self) {
        if (*((int*)self + 7) != 0) {
            if (*((byte*)self + 4) == 0) {
                uint index = 0;
                if (0 < (uint)*((int*)self + 6)) {
                    int offset = 0;
                    do {
                        cvu(offset + *((int*)self + 7), 0);
                        ++index;
                        offset += 12;
                    } while (index < (uint)*((int*)self + 6));
                }
            }
            cvc(*((int*)self + 7), (uint)*((int*)self + 6));
        }
        *((int*)self + 7) = 0;
        *((int*)self + 4) = 0;
        *((int*)self + 6) = 0;
    }

    /// <summary>
    /// Returns the address of the 12-byte slot for index, with negative indexes counting back from
    /// the count and no range check.
    /// </summary>
    internal static unsafe NP16License.ApplicationCode* ctz(VidLib.ke* self, int index) {
        int position;
        if (index < 0) {
            position = *((int*)self + 4) + index;
        } else {
            position = index;
        }
        return (NP16License.ApplicationCode*)(position * 12 + *((int*)self + 7));
    }

    /// <summary>
    /// Returns the raw buffer address of the code array.
    /// </summary>
    internal static unsafe NP16License.ApplicationCode* cua(VidLib.ke* self) {
        return *(NP16License.ApplicationCode**)((byte*)self + 28);
    }

    /// <summary>
    /// Assigns one application code: the ATL.bk text at byte 0 through dyk, then the ints at bytes
    /// 4 and 8. csh compares the int at byte 8 first.
    /// </summary>
    internal static unsafe NP16License.ApplicationCode* cue(NP16License.ApplicationCode* self, NP16License.ApplicationCode* other) {
        dyk((ATL.bk*)self, (ATL.bk*)other);
        *((int*)self + 1) = *((int*)other + 1);
        *((int*)self + 2) = *((int*)other + 2);
        return self;
    }
}
