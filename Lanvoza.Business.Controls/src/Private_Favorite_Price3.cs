/*
 * A money label whose constructor fixes its ID to TagID. The overridden setter ignores every later
 * assignment.
 */
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
	public class Private_Favorite_Price3 : FormatedMoneyLabel
	{
		public const string TagID = "lit_Private_Favorite_Price3";

		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
			}
		}

		public Private_Favorite_Price3()
		{
			base.ID = TagID;
		}
	}
}
