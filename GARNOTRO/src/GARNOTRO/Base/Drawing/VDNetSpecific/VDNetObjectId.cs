/*
 * Identifies a VectorDraw figure by the handle it had when this id was built, so ids made from the
 * same figure compare equal. Equals and GetHashCode both go through the stored handle. This lets
 * separate instances act as one key in hashed collections such as the reactor's table.
 */
using System;
using vdPrimary = VectorDraw.Professional.vdPrimaries.vdPrimary;
using vdHandle = VectorDraw.Professional.vdObjects.vdHandle;

namespace GARNOTRO.Base.Drawing.VDNetSpecific
{
	public class VDNetObjectId:ObjectId
	{
		vdHandle handle;
		public VDNetObjectId(vdPrimary fig)
		{
			this.handle = fig.Handle;
		}
		
		public static bool operator==(VDNetObjectId a, VDNetObjectId b)
		{
			// object.Equals is used because == on two VDNetObjectId values here would call this
			// operator again and recurse.
			if (object.Equals(a, null) && object.Equals(b, null))
			{
				return true;
			}
			if (object.Equals(a, null) || object.Equals(b, null))
			{
				return false;
			}
			return a.handle==b.handle;

		} //*** PUBLIC STATIC OPERATOR== ***//				
	
	    public static bool operator !=(VDNetObjectId a, VDNetObjectId b)
	    {
			if (object.Equals(a, null) && object.Equals(b, null))
			{
				return false;
			}
			if (object.Equals(a, null) || object.Equals(b, null))
			{
				return true;
			}
			return a.handle!=b.handle;
	    } //*** PUBLIC STATIC OPERATOR!= ***//				
	
		public override int GetHashCode()
		{
			return this.handle.GetHashCode();
		} //*** PUBLIC METHOD GetHashCode ***//		

		public override bool Equals(object obj)
		{
			VDNetObjectId tmp = obj as VDNetObjectId;
			// This == calls the overloaded operator, which returns true when tmp is null, so a
			// null obj or one of another type gives false.
			if (tmp == null)
			{
				return false;
			}
			return this.Handle.Equals(tmp.Handle);
		} //*** PUBLIC OVERRIDE METHOD Equals ***//
	
		public vdHandle Handle
		{
			get { return this.handle; }
		} //*** PUBLIC PROPERTY Handle ***//
		
	} //*** PUBLIC class VDNetObjectId ***//

} //*** NAMESPACE GARNOTRO.Base.Drawing.VDNetSpecific ***//
