/*
 * An ObjectId of the AutoCAD backend: wraps the database object id; two ids are equal when they
 * wrap the same database object.
 */
namespace GARNOTRO.Base.Drawing.AutocadSpecific
{
    public class AutocadObjectId : ObjectId
    {
        private Autodesk.AutoCAD.DatabaseServices.ObjectId acadObjId;

        public AutocadObjectId(Autodesk.AutoCAD.DatabaseServices.ObjectId acadObjId) : base()
        {
            this.acadObjId = acadObjId;
        }

        public AutocadObjectId(Autodesk.AutoCAD.DatabaseServices.Entity ent)
            : this(ent.ObjectId)
        {
        }

        public Autodesk.AutoCAD.DatabaseServices.ObjectId AcadObjId
        {
            get { return acadObjId; }
        }

        public override bool Equals(object obj)
        {
            AutocadObjectId c = obj as AutocadObjectId;
            if (c == null)
                return false;
            return this.acadObjId.Equals(c.acadObjId);
        }

        public override int GetHashCode()
        {
            return acadObjId.GetHashCode();
        }
    }
}
