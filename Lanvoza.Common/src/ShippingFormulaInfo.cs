/*
 * Holds a shipping-cost formula as a number, a name and an expression string. It can be built
 * empty, with only the number, or fully.
 */
namespace Lanvoza.Common
{
	/// <summary>
	/// 物流的运费估算公式设置信息实体类
	/// </summary>	
    public class ShippingFormulaInfo
	{
		private int formulaId;

		private string name;

		private string expression;

		public int FormulaId
		{
			get{ return formulaId;}
            set { formulaId = value; }
		}

        public string Name
		{
			get{ return name;}
            set { name = value; }
		}
		
		/// <summary>
		/// The expression is stored as text with no validation or evaluation here.
		/// </summary>
		public string Expression
		{
			get{ return expression;}
            set { expression = value; }
        }

        public ShippingFormulaInfo()
        { }
        public ShippingFormulaInfo(int formulaId, string name, string expression)
        {
            this.formulaId = formulaId;
            this.name = name;
            this.expression = expression;
        }
        /// <summary>
        /// Only the number is set; Name and Expression stay null.
        /// </summary>
        public ShippingFormulaInfo(int formulaId)
        {
            this.formulaId = formulaId;
        }
	}
}
