/*
 * Holds a shipping formula's id, name and expression string. Nothing in the class evaluates the
 * expression.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class ShippingFormulaInfo
    {
        /// <summary>
        /// Leaves the id at zero and both strings null.
        /// </summary>
        public ShippingFormulaInfo() { }
        public ShippingFormulaInfo(int formulaId, string name, string expression)
        {
            this.formulaId = formulaId;
            this.name = name;
            this.expression = expression;
        }

        /// <summary>
        /// Sets only the id, leaving name and expression null.
        /// </summary>
        public ShippingFormulaInfo(int formulaId)
        {
            this.formulaId = formulaId;
        }

        private int formulaId;
        public int FormulaId
        {
            get { return formulaId; }
            set { formulaId = value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string expression;
        public string Expression
        {
            get { return expression; }
            set { expression = value; }
        }

    }
}
