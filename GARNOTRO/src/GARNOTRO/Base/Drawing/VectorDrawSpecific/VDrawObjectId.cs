using System;
using VectorDraw.Professional.vdObjects;

using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Geometry;
using VectorDraw.Actions;
using VectorDraw.Professional.Utilities;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public class VDrawObjectId : ObjectId
    {
        private string handle;

        public VDrawObjectId(VDrawI5.vdPrimary fig) : base()
        {
            this.handle = fig.Handle;
        }

        public static bool operator ==(VDrawObjectId a, VDrawObjectId b)
        {
            // If both are null, or both are same instance, return true.
            if (Object.Equals(a, null) && Object.Equals(b, null))
                return true;

            // If one is null, but not both, return false.
            if ((Object.Equals(a, null)) || (Object.Equals(b, null)))
                return false;

            return (a.handle == b.handle);
        }

        public static bool operator !=(VDrawObjectId a, VDrawObjectId b)
        {
            // If both are null, or both are same instance, return false
            if (Object.Equals(a, null) && Object.Equals(b, null))
                return false;

            // If one is null, but not both, return true.
            if (Object.Equals(a, null) || Object.Equals(b, null))
                return true;

            return (a.handle != b.handle);
        }
        public override int GetHashCode()
        {
            return handle.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            VDrawObjectId c = obj as VDrawObjectId;

            if (c == null)
                return false;

            return this.Handle.Equals(c.Handle);
        }
        public string Handle
        {
            get { return handle; }
        }
    }
}
