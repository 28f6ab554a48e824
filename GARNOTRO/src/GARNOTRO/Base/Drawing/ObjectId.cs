namespace GARNOTRO.Base.Drawing
{
	public class ObjectId
	{
		ObjectId hatchId;

		public ObjectId HatchId
		{
			get { return this.hatchId; }
			set { this.hatchId = value; }
		} //*** PUBLIC PROPERTY HatchId ***//

	} //*** PUBLIC Class ObjectId ***//

} //*** NAMESPACE GARNOTRO.Base.Drawing ***//
