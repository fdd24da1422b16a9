namespace _0_ГЛР_ОИП_24
{
    public partial class frmContracts
    {
        internal sealed partial class u
        {
            internal string ep;
            internal string ev;
            internal string er;
            internal string es;
            internal string et;
            internal string eu;

            [System.Runtime.CompilerServices.SpecialName]
            internal bool IsMatchingRow(object r)
            {
                // Throws InvalidCastException if the argument is not a DataGridViewRow.
                System.Windows.Forms.DataGridViewRow row = (System.Windows.Forms.DataGridViewRow)r;
                // Non-short-circuit & means all six cells are always read, so a null cell Value
                // throws even when an earlier column already differs. CompareString with false
                // compares case-sensitively and treats a null string as empty.
                return
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["КодЛесничества"].Value.ToString(), ep, false) == 0 &
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["КодПороды"].Value.ToString(), ev, false) == 0 &
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["НаименованиеУчЛесничества"].Value.ToString(), er, false) == 0 &
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["Урочище"].Value.ToString(), es, false) == 0 &
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["Квартал"].Value.ToString(), et, false) == 0 &
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["Выделы"].Value.ToString(), eu, false) == 0;
            }
        }
    }
}
