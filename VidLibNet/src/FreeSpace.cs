/*
 * Wraps two native free-space objects, one with double-valued height slices and one with
 * long-valued slices, and copies their slice lists into managed objects. The native object is
 * allocated lazily by fsno on the first member that needs it, so a newly constructed wrapper holds
 * no native memory. GetSlices treats the start of the native object as a vector and walks its
 * elements from _Myfirst to _Mylast, copying each into a new managed slice. Dispose frees the
 * vector storage, then the object, then clears the pointer, after which any member would make fsno
 * allocate a new native object.
 */
using System;
using System.Collections.Generic;
using VidLib;

namespace VidLibNet
{
    /// <summary>
    /// Managed copy of one native height slice, filled by NativeMethods.ReadHeightSlice.
    /// </summary>
    public class HeightSlice
    {
        public double size;

        public double pos;

        public string type;
    }

    public unsafe partial class HeightFreeSpace : IDisposable
    {
        /// <summary>
        /// Null until fsno allocates it; shared by every member and cleared again on disposal.
        /// </summary>
        private unsafe VidLib.HeightFreeSpace* freespace;

        public bool bDoDebug
        {
            // The native flag is a byte: any nonzero value reads as true, and a write stores
            // exactly 1 or 0.
            get => fsno()->bDoDebug != 0;
            set => fsno()->bDoDebug = value ? (byte)1 : (byte)0;
        }

        public HeightFreeSpace()
            => freespace = null;

        private void DestroyNative()
        {
            VidLib.HeightFreeSpace* freespace;

            if ((freespace = this.freespace) != null)
            {
                VidLib.HeightFreeSpace* instance = freespace;
                ((std.HeightSliceVector*)instance)->Destroy();
                // The vector's storage is destroyed before the object itself is deleted, because
                // the object is read as starting with that vector.
                NativeMethods.Delete(instance);
                this.freespace = null;
            }
        }

        public List<HeightSlice> GetSlices()
        {
            uint i;
            uint num;
            int num2;
            std.HeightSliceVector* vector;
            // The native object is read as a HeightSliceVector, so its first fields are the
            // vector's _Myfirst and _Mylast.
            vector = (std.HeightSliceVector*)fsno();
            // The count is the byte span from _Myfirst to _Mylast divided by 56, and the loop
            // below advances by the same 56, so the two numbers must stay equal. For example, a
            // span of 112 bytes gives 2 slices, read at offsets 0 and 56.
            num = (uint)((vector->_Mylast - vector->_Myfirst) / 56);
            List<HeightSlice> list;
            list = new List<HeightSlice>((int)num);
            // A do-while body runs at least once, so this guard is what returns an empty list when
            // num is 0.
            if (num > 0U)
            {
                num2 = 0;
                i = num;
                do
                {
                    HeightSlice slice;
                    slice = null;
                    // slice starts null and create is true, so each element becomes a new
                    // HeightSlice whose type is read up to its terminating zero.
                    NativeMethods.ReadHeightSlice(ref slice, vector->_Myfirst + num2, true, -1);
                    list.Add(slice);
                    num2 += 56;
                    i--;
                }
                while (i > 0U);
            }
            return list;
        }

        public bool RunSelfTest()
            => fsno()->RunSelfTest();

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path frees native memory; a call with false does nothing.
            if (disposing)
            {
                VidLib.HeightFreeSpace* freespace;
                VidLib.HeightFreeSpace* instance;

                if ((freespace = this.freespace) != null)
                {
                    instance = freespace;
                    ((std.HeightSliceVector*)instance)->Destroy();
                    NativeMethods.Delete(instance);
                    this.freespace = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }

    public class FreeSpace_Slice
    {
        public long size;

        public long pos;

        public sbyte type;
    }

    public unsafe partial class FreeSpace : IDisposable
    {
        private unsafe VidLib.FreeSpace* freespace;

        public bool bDoDebug
        {
            get => fsno()->bDoDebug != 0;
            set => fsno()->bDoDebug = value ? (byte)1 : (byte)0;
        }

        public FreeSpace()
            => freespace = null;

        private void DestroyNative()
        {
            VidLib.FreeSpace* freespace;
            VidLib.FreeSpace* instance;

            if ((freespace = this.freespace) != null)
            {
                instance = freespace;
                std.FreeSpaceSliceVector* slices = (std.FreeSpaceSliceVector*)instance;
                // The buffer is freed only if one exists. The iterators tied to the vector are
                // orphaned first, and then all three vector pointers are zeroed before the object
                // itself is deleted.
                if (slices->_Myfirst != 0)
                {
                    ((std._Container_base0*)instance)->OrphanAll();
                    NativeMethods.Delete((void*)slices->_Myfirst);
                }
                slices->_Myfirst = 0;
                slices->_Mylast = 0;
                slices->_Myend = 0;
                NativeMethods.Delete(instance);
                this.freespace = null;
            }
        }

        public unsafe void specifySlice(sbyte type, long pos, long size)
            => fsno()->specifySlice(type, pos, size);

        public unsafe List<FreeSpace_Slice> GetSlices()
        {
            uint i;
            FreeSpace_Slice output;
            VidLib.FreeSpaceSlice* slice;
            uint num;
            int num2;
            std.FreeSpaceSliceVector* vector;
            vector = (std.FreeSpaceSliceVector*)fsno();
            // Same span-divided-by-step count as the height version, using 24 in both places; a
            // span of 72 bytes gives 3 slices.
            num = (uint)((vector->_Mylast - vector->_Myfirst) / 24);
            List<FreeSpace_Slice> list;
            list = new List<FreeSpace_Slice>((int)num);
            if (num > 0U)
            {
                num2 = 0;
                i = num;
                do
                {
                    output = null;
                    slice = (VidLib.FreeSpaceSlice*)(vector->_Myfirst + num2);
                    if (output == null)
                    {
                        output = new FreeSpace_Slice();
                    }
                    // Every field is copied, so the returned list stays valid after Dispose frees
                    // the native vector.
                    output.type = slice->type;
                    output.pos = slice->pos;
                    output.size = slice->size;
                    list.Add(output);
                    num2 += 24;
                    i--;
                }
                while (i > 0U);
            }
            return list;
        }

        public bool RunSelfTest()
            => fsno()->RunSelfTest();

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unlike HeightFreeSpace.Dispose, this disposing path goes through DestroyNative.
                this.DestroyNative();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
