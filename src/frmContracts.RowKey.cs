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

            internal bool IsMatchingRow(System.Windows.Forms.DataGridViewRow row)
            {
                // Non-short-circuit & means all six cells are always read, so a null cell Value
                // throws even when an earlier column already differs.
                return
                row.Cells["КодЛесничества"].Value.ToString() == КодЛесничества &
                row.Cells["КодПороды"].Value.ToString() == КодПороды &
                row.Cells["НаименованиеУчЛесничества"].Value.ToString() == НаименованиеУчЛесничества &
                row.Cells["Урочище"].Value.ToString() == Урочище &
                row.Cells["Квартал"].Value.ToString() == Квартал &
                row.Cells["Выделы"].Value.ToString() == Выделы;
            }
        }
    }
}
