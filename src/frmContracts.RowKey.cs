namespace _0_ГЛР_ОИП_24
{
    public partial class frmContracts
    {
        internal sealed partial class RowKey
        {
            internal string КодЛесничества;
            internal string КодПороды;
            internal string НаименованиеУчЛесничества;
            internal string Урочище;
            internal string Квартал;
            internal string Выделы;

            [System.Runtime.CompilerServices.SpecialName]
            internal bool IsMatchingRow(object r)
            {
                // Throws InvalidCastException if the argument is not a DataGridViewRow.
                System.Windows.Forms.DataGridViewRow row = (System.Windows.Forms.DataGridViewRow)r;
                // Non-short-circuit & means all six cells are always read, so a null cell Value
                // throws even when an earlier column already differs. CompareString with false
                // compares case-sensitively and treats a null string as empty.
                return
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["КодЛесничества"].Value.ToString(), КодЛесничества, false) == 0 &
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["КодПороды"].Value.ToString(), КодПороды, false) == 0 &
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["НаименованиеУчЛесничества"].Value.ToString(), НаименованиеУчЛесничества, false) == 0 &
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["Урочище"].Value.ToString(), Урочище, false) == 0 &
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["Квартал"].Value.ToString(), Квартал, false) == 0 &
                Microsoft.VisualBasic.CompilerServices.Operators.CompareString(row.Cells["Выделы"].Value.ToString(), Выделы, false) == 0;
            }
        }
    }
}
