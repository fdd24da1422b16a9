/*
 * Drives the contracts window through its controls against a freshly built SQLite database, then
 * checks what the grid shows and what the database holds. The constructor rebuilds GLR.db from
 * schema.sql plus seed rows and opens a window, and Dispose closes it answering No. Message boxes
 * are answered by a timer that sets the DialogResult of every open form other than the window
 * while an action runs. Tests run one at a time because they share the database file and the
 * application's open forms.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _0_ГЛР_ОИП_24;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Each test builds GLR.db in the working folder, where App.config points the window.
    public sealed class WindowTests : IDisposable
    {
        private frmContracts form;

        public WindowTests()
        {
            // Deleting first means each test starts from the schema and the seed rows below only.
            File.Delete("GLR.db");
            // The seed values feed the assertions, for example 12.5 and 7 for right kind 1 in
            // forestries 01 and 02 of form 9, with no stored row for kind 2.
            Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")) + @"
INSERT INTO Словарь_Лесничеств VALUES ('77', '01', 'Первое'), ('77', '02', 'Второе');
INSERT INTO Сп_ВидПраваПользования VALUES ('1', 'Аренда'), ('2', 'Постоянное');
INSERT INTO Данные_9ГЛР (КодСубъектаРФ, КодЛесничества, КодВидПраваПользования, ДревесинаГа) VALUES ('77', '01', '1', 12.5), ('77', '02', '1', 7);
INSERT INTO Сп_ВидыМероприятий_15 (КодВидыМероприятий, Наименование) VALUES ('1', 'Рубки');
INSERT INTO Данные_15ГЛР VALUES ('77', '02', '1', 2.5, 0, 0);
INSERT INTO Сп_ОбъектЛС_14 VALUES ('1', 'Объект');
INSERT INTO Сп_Порода VALUES ('П', 'Сосна');
INSERT INTO Данные_14ГЛР VALUES ('77', '01', '1', 'Уч', 'Ур', '1', '5', 3.5);
INSERT INTO Данные_14ГЛР_Плюс VALUES ('77', '01', 'П', 'Уч', 'Ур', '1', '2', 1, 0, 5), ('77', '01', 'П', 'Уч', 'Ур', '1', '3', 0, 0, 2);
INSERT INTO Сп_ТипДороги_17 VALUES ('1', 'Дорога');
INSERT INTO Данные_17ГЛР VALUES ('77', '01', '1', 1, 2, 3, 4, 10, 1, 2, 3, 13, 0);");
            Open();
        }

        public void Dispose()
        {
            // Some tests close the window themselves, so this check skips a second close.
            if (!form.IsDisposed)
            {
                // Answering No lets the close finish without writing any edits the test left
                // pending.
                Answering(DialogResult.No, form.Close);
            }
        }

        private static object Exec(string sql)
        {
            // Opens a separate connection on the same file, so checks see what the window wrote
            // and not what its grid holds.
            using (DbConnection conn = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                conn.ConnectionString = "Data Source=GLR.db";
                conn.Open();
                DbCommand command = conn.CreateCommand();
                command.CommandText = sql;
                // The first value of the first row is returned boxed, so SQLite counts come back
                // as long, hence 4L and 2L in the asserts.
                return command.ExecuteScalar();
            }
        }

        private void Open()
        {
            form = new frmContracts();
            // Show rather than ShowDialog returns at once, so the test keeps running and drives
            // the controls directly.
            form.Show();
        }

        /// <summary>
        /// Controls are looked up by name on each use because Open replaces the form.
        /// </summary>
        private ComboBox cmbForm { get { return (ComboBox)form.Controls["cmbForm"]; } }
        private ComboBox cmbLes { get { return (ComboBox)form.Controls["cmbLes"]; } }
        private DataGridView dgv { get { return (DataGridView)form.Controls["dgv"]; } }

        private void Save()
        {
            ((Button)form.Controls["btnSave"]).PerformClick();
        }

        // Runs action, answering each message box it shows; returns how many were shown.
        private static int Answering(DialogResult answer, Action action)
        {
            int shown = 0;
            // A Windows Forms timer ticks on the UI thread whenever a message loop runs, including
            // a message box's modal loop, so a box shown inside action is found within about 50
            // ms.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied first because setting DialogResult closes the box and
                    // changes OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is frmContracts)).ToArray())
                    {
                        shown++;
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        private DataGridViewRow Row(string column, string value)
        {
            // Single throws on no match or several matches, so each lookup also asserts that the
            // value occurs once in that column.
            return dgv.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[column].Value.ToString() == value);
        }

        [Fact]
        public void ShowsEachForm()
        {
            // The loop ends on form 17, so the following check reads form 17's single seeded row.
            foreach (string key in new[] { "9", "15", "16", "4", "8", "14", "17" })
            {
                cmbForm.SelectedItem = key;
                Assert.Equal(key, ((DataTable)dgv.DataSource).TableName);
                Assert.NotEmpty(dgv.Columns);
            }
            Assert.Equal(13.0, dgv.Rows.Cast<DataGridViewRow>().Single().Cells["ВсегоОП"].Value);
            cmbForm.SelectedItem = "14";
            // The values are compared as sorted strings, so any row count other than four fails.
            Assert.Equal(new[] { "10", "20", "20", "30" }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["PRT"].Value).OrderBy(v => v));
            // The first forestry's zero row comes first and must not make the amounts whole numbers.
            cmbForm.SelectedItem = "15";
            // Forestry 02 has a seeded 2.5 that must come back as a double.
            cmbLes.SelectedIndex = 1;
            Assert.Equal(2.5, dgv.Rows[0].Cells["ОбъёмУстан"].Value);
        }

        [Fact]
        public void Form9ShowsStoredAndZeroRows()
        {
            Assert.Equal("9", cmbForm.Text);
            Assert.Equal(12.5, Row("КодВидПраваПользования", "1").Cells["ДревесинаГа"].Value);
            // Right kind 2 has no stored row but still appears, with a zero.
            Assert.Equal(0.0, Row("КодВидПраваПользования", "2").Cells["ДревесинаГа"].Value);
            // TakeWhile counts the leading read-only columns, so exactly five key columns come
            // before the first editable one.
            Assert.Equal(5, dgv.Columns.Cast<DataGridViewColumn>().TakeWhile(c => c.ReadOnly).Count());
            Assert.Equal("ДревесинаГа", dgv.Columns[5].Name);
        }

        [Fact]
        public void ForestryIsRememberedPerForm()
        {
            // Changing the forestry reloads the grid with that forestry's stored value.
            cmbLes.SelectedIndex = 1;
            Assert.Equal(7.0, Row("КодВидПраваПользования", "1").Cells["ДревесинаГа"].Value);
            Assert.All(dgv.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("02", r.Cells["КодЛесничества"].Value));
            cmbForm.SelectedItem = "17";
            // Form 17 was not given a forestry, so it starts on the first one; returning to form 9
            // restores index 1.
            Assert.Equal(0, cmbLes.SelectedIndex);
            cmbForm.SelectedItem = "9";
            Assert.Equal(1, cmbLes.SelectedIndex);
            Assert.Equal(2, dgv.Rows.Count);
            Assert.Equal(7.0, Row("КодВидПраваПользования", "1").Cells["ДревесинаГа"].Value);
        }

        [Fact]
        public void SavedValuesAreReadBack()
        {
            // This edit lands on a row that held only a zero; afterwards four rows are expected
            // where two were seeded.
            Row("КодВидПраваПользования", "2").Cells["Древесина"].Value = 3.5;
            Save();
            cmbForm.SelectedItem = "14";
            Row("Выделы", "3").Cells["Количество"].Value = 9.0;
            Save();
            form.Close();
            Assert.Equal(4L, Exec("SELECT COUNT(*) FROM Данные_9ГЛР"));
            Assert.Equal(1L, Exec("SELECT COUNT(*) FROM Данные_14ГЛР"));
            Assert.Equal(true, Exec("SELECT Аттестация FROM Данные_14ГЛР_Плюс WHERE Выделы = '2'"));
            // Reopening makes the checks read values back from the database rather than from the
            // old grid.
            Open();
            Assert.Equal(4, ((DataTable)dgv.DataSource).Rows.Count);
            Assert.Equal(3.5, Row("КодВидПраваПользования", "2").Cells["Древесина"].Value);
            Assert.Equal(0.0, Row("КодВидПраваПользования", "2").Cells["ДревесинаГа"].Value);
            cmbForm.SelectedItem = "14";
            // The cell's stored type after reload is not fixed here, so it is converted before
            // comparing.
            Assert.Equal(9.0, Convert.ToDouble(Row("Выделы", "3").Cells["Количество"].Value));
            Assert.Equal("да", Row("Выделы", "2").Cells["Аттестация"].Value);
        }

        [Fact]
        public void RepeatedForm14RecordStopsSave()
        {
            cmbForm.SelectedItem = "14";
            // The row now repeats the key of the Выделы 2 row in every column.
            Row("Выделы", "3").Cells["Выделы"].Value = "2";
            cmbLes.SelectedIndex = 1;
            // One box is expected, and the Выделы 3 row must stay in the table, so nothing was
            // written.
            Assert.Equal(1, Answering(DialogResult.OK, Save));
            Assert.Equal(1L, Exec("SELECT COUNT(*) FROM Данные_14ГЛР_Плюс WHERE Выделы = '3'"));
        }

        [Fact]
        public void UnsavedEditsFollowTheAnswer()
        {
            Row("КодВидПраваПользования", "2").Cells["Древесина"].Value = 1.0;
            // Answering No discards the edit, so the table keeps its two seeded rows.
            Assert.Equal(1, Answering(DialogResult.No, () => cmbForm.SelectedItem = "17"));
            Assert.Equal(2L, Exec("SELECT COUNT(*) FROM Данные_9ГЛР"));
            dgv.Rows[0].Cells["ВсегоОП"].Value = 5.0;
            // Yes saves form 17's edit before switching.
            Answering(DialogResult.Yes, () => cmbForm.SelectedItem = "9");
            Assert.Equal(5.0, Exec("SELECT ВсегоОП FROM Данные_17ГЛР"));
            dgv.Rows[0].Cells["Древесина"].Value = 1.0;
            // Cancel keeps the window open; the No that follows closes it without saving.
            Answering(DialogResult.Cancel, form.Close);
            Assert.False(form.IsDisposed);
            Answering(DialogResult.No, form.Close);
            Assert.True(form.IsDisposed);
            Assert.Equal(2L, Exec("SELECT COUNT(*) FROM Данные_9ГЛР"));
            Open();
            dgv.Rows[0].Cells["Древесина"].Value = 1.0;
            // Yes on close writes the edit, bringing the table to four rows.
            Answering(DialogResult.Yes, form.Close);
            Assert.Equal(4L, Exec("SELECT COUNT(*) FROM Данные_9ГЛР"));
        }
    }
}
