/*
 * Lets a user edit one region's forest-report forms in a grid, over one database connection opened
 * at load. Choosing a form key takes its SQL from dict_Query, fills in the region code, binds the
 * result to dgv and locks the leading key columns. Choosing a forestry only filters that table's
 * default view. Edits set isDirty, and switching forms or closing offers a save. Save rewrites the
 * region's rows in the form's data table (two tables for form 14) inside one transaction and then
 * reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace _0_ГЛР_ОИП_24
{
    public partial class frmContracts : System.Windows.Forms.Form
    {
        /// <summary>
        /// SQL for each form key. {0} takes the region code and {1} takes extra text, which the
        /// shown code always fills with an empty string.
        /// </summary>
        private Dictionary<string, string> dict_Query;
        /// <summary>
        /// Query of the selected form with both placeholders filled. ShowTable runs it, both on a
        /// form switch and when Save reloads.
        /// </summary>
        private string strQueryMain;
        /// <summary>
        /// Number of leading grid columns that ShowTable makes read-only, taken from dict_indCol
        /// for the selected form.
        /// </summary>
        private int indColStart;
        /// <summary>
        /// Column counts per form key, kept as strings and parsed with int.Parse on each switch, so
        /// every key in dict_Query needs an entry here.
        /// </summary>
        private Dictionary<string, string> dict_indCol;
        /// <summary>
        /// Last forestry index chosen for each form key, filled by cmbLes_SelectedIndexChanged.
        /// </summary>
        private Dictionary<string, int> dict_cmbIndCur;
        /// <summary>
        /// Set by any cell edit and cleared each time ShowTable binds a freshly loaded table.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Provider factory and the single connection, both created in Load from the GLR connection
        /// string. The connection stays open until FormClosed.
        /// </summary>
        private DbProviderFactory factory;
        private DbConnection conn;
        /// <summary>
        /// Region code read from app settings. It is formatted into query text, passed as a
        /// parameter, and limits which rows Save deletes and writes.
        /// </summary>
        private string strКодСубъектаРФ;

        public frmContracts()
        {
            // These handlers are attached in the constructor; Load opens the connection that every
            // later handler relies on.
            base.Load += new System.EventHandler(this.frmContracts_Load);
            base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmContracts_FormClosed);
            base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmContracts_FormClosing);
            // All but form 14 UNION the stored rows with template rows: catalogue lines crossed
            // with the region's forestries, given zero values and kept only where a LEFT JOIN
            // finds no stored row, so each combination shows once. Form 4 also adds a ' ИТОГО' row
            // for each forestry lacking one. Form 14 tags rows by PRT as '10' objects, '20'
            // species rows and '30' per-object area sums. All but form 14 read stored rows of
            // every region.
            dict_Query = new Dictionary<string, string>
            {
                {
                    "9",
                    @"SELECT GLR.КодСубъектаРФ, GLR.КодЛесничества, Словарь_Лесничеств.НаименованиеЛесничества, GLR.КодВидПраваПользования, Sp.ВидПраваПользования, GLR.ДревесинаГа, GLR.Древесина,
		GLR.ДревОст, GLR.Живица, GLR.НедрРес, GLR.ПищРес, GLR.Охота, GLR.СелХоз, GLR.Наука,
		GLR.Рекреац, GLR.ЛеснПлант, GLR.ПлодЯгод, GLR.Геолог, GLR.Водохран, GLR.ЛинОбъект, GLR.ДревИные,
		GLR.Религия, GLR.Саженцы, GLR.ИныеВиды, GLR.ИзыскательскиеРаботы
FROM Словарь_Лесничеств INNER JOIN (Данные_9ГЛР AS GLR INNER JOIN Сп_ВидПраваПользования AS Sp ON GLR.КодВидПраваПользования = Sp.КодВидПраваПользования) ON (GLR.КодЛесничества = Словарь_Лесничеств.КодЛесничества) AND (Словарь_Лесничеств.КодСубъектаРФ = GLR.КодСубъектаРФ) 
UNION SELECT PART1.* FROM (SELECT SP.КодСубъектаРФ AS КодСубъектаРФ, SL.КодЛесничества, SL.НаименованиеЛесничества, SP.КодВидПраваПользования, SP.ВидПраваПользования,
		SP.ДревесинаГа, SP.Древесина, SP.ДревОст, SP.Живица, SP.НедрРес, SP.ПищРес, SP.Охота, SP.СелХоз, SP.Наука, SP.Рекреац, SP.ЛеснПлант, SP.ПлодЯгод, SP.Геолог, SP.Водохран, SP.ЛинОбъект, 
		SP.ДревИные, SP.Религия, SP.Саженцы, SP.ИныеВиды, SP.ИзыскательскиеРаботы 
		FROM (SELECT '{0}' AS КодСубъектаРФ, Сп_ВидПраваПользования.КодВидПраваПользования, Сп_ВидПраваПользования.ВидПраваПользования,
		0 AS ДревесинаГа, 0 AS Древесина, 0 AS ДревОст, 0 AS Живица, 0 AS НедрРес, 0 AS ПищРес, 0 AS Охота, 0 AS СелХоз, 0 AS Наука, 0 AS Рекреац, 0 AS ЛеснПлант, 
		0 AS ПлодЯгод, 0 AS Саженцы, 0 AS Геолог, 0 AS Водохран, 0 AS ЛинОбъект, 0 AS ДревИные, 0 AS Религия, 0 AS ИныеВиды, 0 AS ИзыскательскиеРаботы FROM Сп_ВидПраваПользования) 
		AS SP INNER JOIN Словарь_Лесничеств AS SL ON SP.КодСубъектаРФ = SL.КодСубъектаРФ) 
		AS PART1 LEFT JOIN (SELECT CODE.КодСубъектаРФ, CODE.КодЛесничества, CODE.КодВидПраваПользования FROM Данные_9ГЛР AS CODE) As CODE ON (PART1.КодВидПраваПользования = CODE.КодВидПраваПользования) 
		AND (PART1.КодЛесничества = CODE.КодЛесничества) AND (PART1.КодСубъектаРФ = CODE.КодСубъектаРФ) WHERE (((CODE.КодВидПраваПользования) Is Null){1}) ORDER BY GLR.КодЛесничества, GLR.КодВидПраваПользования;"
                },
                {
                    "15",
                    @"SELECT PART1.* FROM (SELECT SpL.КодСубъектаРФ, SpL.КодЛесничества, SpL.НаименованиеЛесничества, Sp_15.КодВидыМероприятий, Sp_15.Наименование, 
	 Sp_15.ЕдИзмЛ, IIf(Sp_15.Доступ,'1','0') As Доступ, Sp_15.КодСтроки, Sp_15.Сумма, Sp_15.Сумма2, Sp_15.Меньше, Sp_15.Вкладки, 0 AS ОбъёмУстан, 
	 0 AS ОбъёмВыполнение, 0 as ОбъёмВыполнениеЛица 
	 FROM Сп_ВидыМероприятий_15 AS Sp_15, Словарь_Лесничеств AS SpL WHERE (((SpL.КодСубъектаРФ)='{0}')) 
	 ORDER BY SpL.КодСубъектаРФ, SpL.КодЛесничества, Sp_15.КодВидыМероприятий) 
	 AS PART1 LEFT JOIN (SELECT КодСубъектаРФ, КодЛесничества, КодВидыМероприятий FROM Данные_15ГЛР) 
	 AS CON ON (PART1.КодВидыМероприятий = CON.КодВидыМероприятий) AND (PART1.КодЛесничества = CON.КодЛесничества) AND 
	 (PART1.КодСубъектаРФ = CON.КодСубъектаРФ) WHERE (CON.КодВидыМероприятий Is Null) {1}UNION SELECT * FROM (SELECT Dt_15.КодСубъектаРФ, Dt_15.КодЛесничества, SpL.НаименованиеЛесничества,
	 Dt_15.КодВидыМероприятий, Sp_15.Наименование, Sp_15.ЕдИзмЛ, IIf(Sp_15.Доступ,'1','0') As Доступ, Sp_15.КодСтроки, Sp_15.Сумма, Sp_15.Сумма2, 
	 Sp_15.Меньше, Sp_15.Вкладки, Dt_15.ОбъёмУстан, Dt_15.ОбъёмВыполнение, Dt_15.ОбъёмВыполнениеЛица 
	 FROM Словарь_Лесничеств As SpL INNER JOIN (Сп_ВидыМероприятий_15 AS Sp_15 INNER JOIN Данные_15ГЛР AS Dt_15 ON 
	 Sp_15.КодВидыМероприятий = Dt_15.КодВидыМероприятий) ON (Dt_15.КодЛесничества = SpL.КодЛесничества) AND 
	 (SpL.КодСубъектаРФ = Dt_15.КодСубъектаРФ)) AS PART2 
	 ORDER BY КодСубъектаРФ, КодЛесничества, КодВидыМероприятий;"
                },
                {
                    "16",
                    @"SELECT PART1.* FROM (SELECT SpL.КодСубъектаРФ, SpL.КодЛесничества, SpL.НаименованиеЛесничества, Sp_16.КодВидыМероприятий, Sp_16.Наименование, 
	Sp_16.ЕдИзмЛ, IIf(Sp_16.Доступ,'1','0') As Доступ, Sp_16.КодСтроки, Sp_16.БольшеСуммы, Sp_16.Вкладки, 0 AS ОбъёмУстан, 
	0 AS ОбъёмВыполнение, 0 as ОбъёмВыполнениеЛица FROM Сп_ВидыМероприятий_16 AS Sp_16, Словарь_Лесничеств AS SpL WHERE 
	(((SpL.КодСубъектаРФ)='{0}') and ((Not (Sp_16.КодСтроки) Is Null))) 
	ORDER BY SpL.КодСубъектаРФ, SpL.КодЛесничества, Sp_16.КодВидыМероприятий) 
	AS PART1 LEFT JOIN (SELECT КодСубъектаРФ, КодЛесничества, КодВидыМероприятий FROM Данные_16ГЛР) 
	AS CON ON (PART1.КодВидыМероприятий = CON.КодВидыМероприятий) AND (PART1.КодЛесничества = CON.КодЛесничества) AND (PART1.КодСубъектаРФ = CON.КодСубъектаРФ) 
	WHERE (CON.КодВидыМероприятий Is Null) 
	 {1} UNION SELECT * FROM (SELECT Dt_16.КодСубъектаРФ, Dt_16.КодЛесничества, SpL.НаименованиеЛесничества, Dt_16.КодВидыМероприятий, Sp_16.Наименование, 
	Sp_16.ЕдИзмЛ, IIf(Sp_16.Доступ,'1','0') As Доступ, Sp_16.КодСтроки, Sp_16.БольшеСуммы, Sp_16.Вкладки, Dt_16.ОбъёмУстан, Dt_16.ОбъёмВыполнение, 
	Dt_16.ОбъёмВыполнениеЛица FROM Словарь_Лесничеств As SpL INNER JOIN (Сп_ВидыМероприятий_16 AS Sp_16 INNER JOIN Данные_16ГЛР AS Dt_16 ON 
	Sp_16.КодВидыМероприятий = Dt_16.КодВидыМероприятий) ON (Dt_16.КодЛесничества = SpL.КодЛесничества) AND (SpL.КодСубъектаРФ = Dt_16.КодСубъектаРФ)) 
	AS PART2 ORDER BY КодСубъектаРФ, КодЛесничества, КодСтроки;"
                },
                {
                    "4",
                    @"SELECT BASE.КодСубъектаРФ, BASE.КодЛесничества, SLL.НаименованиеЛесничества, BASE.НаименованиеУчЛесничества, BASE.РеквизитМатНомер, BASE.РеквизитМатДата, BASE.РеквизитКоНомер, BASE.РеквизитКоДата, BASE.Площадь,
	BASE.КолКвартал, BASE.КолВыдел, BASE.ПлощадьКроме 
FROM Словарь_Лесничеств AS SLL INNER JOIN (SELECT * FROM (SELECT D4.КодСубъектаРФ, D4.КодЛесничества, D4.НаименованиеУчЛесничества, D4.РеквизитМатНомер, 
	D4.РеквизитМатДата, D4.РеквизитКоНомер, D4.РеквизитКоДата, D4.Площадь, D4.КолКвартал, D4.КолВыдел, D4.ПлощадьКроме FROM Данные_4ГЛР As D4) AS PART1 
UNION SELECT * FROM (SELECT Sl.КодСубъектаРФ, Sl.КодЛесничества, Sl.НаименованиеУчЛесничества, '' AS РеквизитМатНомер, Null AS РеквизитМатДата, '' AS РеквизитКоНомер, 
	Null AS РеквизитКоДата,0 AS Площадь, 0 AS КолКвартал, 0 AS КолВыдел, 0 AS ПлощадьКроме 
	FROM Словарь_Лесничеств LEFT JOIN (Словарь_УчастковыхЛесничеств AS Sl LEFT JOIN Данные_4ГЛР AS D4 ON (Sl.НаименованиеУчЛесничества = D4.НаименованиеУчЛесничества) 
	AND (Sl.КодЛесничества = D4.КодЛесничества) AND (Sl.КодСубъектаРФ = D4.КодСубъектаРФ)) ON (Словарь_Лесничеств.КодСубъектаРФ = Sl.КодСубъектаРФ) 
	AND (Словарь_Лесничеств.КодЛесничества = Sl.КодЛесничества) WHERE (((Sl.КодСубъектаРФ)='{0}') AND ((D4.КодСубъектаРФ) Is Null))) AS PART2 {1}
UNION SELECT * FROM (SELECT '{0}' AS КодСубъектаРФ, SlL.КодЛесничества, ' ИТОГО' AS НаименованиеУчЛесничества, '' AS РеквизитМатНомер, 
	Null AS РеквизитМатДата, '' AS РеквизитКоНомер, Null AS РеквизитКоДата,0 AS Площадь, 0 AS КолКвартал, 0 AS КолВыдел, 0 AS ПлощадьКроме 
	FROM (SELECT DISTINCT Данные_4ГЛР.КодСубъектаРФ, Данные_4ГЛР.КодЛесничества FROM Данные_4ГЛР WHERE 
	НаименованиеУчЛесничества=' ИТОГО') 
	AS DD RIGHT JOIN (Словарь_Лесничеств AS SlL LEFT JOIN Данные_4ГЛР AS D4 ON SlL.КодСубъектаРФ = D4.КодСубъектаРФ) ON 
	(DD.КодЛесничества = SlL.КодЛесничества) AND (DD.КодСубъектаРФ = SlL.КодСубъектаРФ) WHERE (((SlL.КодСубъектаРФ)='{0}') AND ((DD.КодЛесничества) Is Null))) AS PART3 {1}) 
	AS BASE ON (SLL.КодЛесничества = BASE.КодЛесничества) AND (SLL.КодСубъектаРФ = BASE.КодСубъектаРФ)"
                },
                {
                    "8",
                    @"SELECT Словарь_Лесничеств.НаименованиеЛесничества, Base.* FROM Словарь_Лесничеств INNER JOIN 

(SELECT * FROM (SELECT  PART2.* FROM (SELECT SL.КодСубъектаРФ, SL.КодЛесничества, Сп_РасчётнаяЛесосека_8.КодКЛ, Сп_РасчётнаяЛесосека_8.КодВидаРубок, Сп_РасчётнаяЛесосека_8.Наименование, Сп_РасчётнаяЛесосека_8.Доступ, Сп_РасчётнаяЛесосека_8.Сумма, Сп_РасчётнаяЛесосека_8.Сумма2, Сп_РасчётнаяЛесосека_8.ЕдИзмЛ, Сп_РасчётнаяЛесосека_8.КодСтроки, 0 AS РЛОбъёмВсего, 0 AS РЛОбъёмХвИтого, 0 AS РЛОбъёмХвСосна, 0 AS РЛОбъёмХвЕль, 0 AS РЛОбъёмХвДругие, 0 AS РЛОбъёмТвИтого, 0 AS РЛОбъёмТвДуб, 0 AS РЛОбъёмТвБук, 0 AS РЛОбъёмТвДругие, 0 AS РЛОбъёмМяИтого, 0 AS РЛОбъёмМяБерёза, 0 AS РЛОбъёмМяОсина, 0 AS РЛОбъёмМяДругие, 0 AS ФОбъёмВсего, 0 AS ФОбъёмХвИтого, 0 AS ФОбъёмХвСосна, 0 AS ФОбъёмХвЕль, 0 AS ФОбъёмХвДругие, 0 AS ФОбъёмТвИтого, 0 AS ФОбъёмТвДуб, 0 AS ФОбъёмТвБук, 0 AS ФОбъёмТвДругие, 0 AS ФОбъёмМяИтого, 0 AS ФОбъёмМяБерёза, 0 AS ФОбъёмМяОсина, 0 AS ФОбъёмМяДругие FROM Сп_РасчётнаяЛесосека_8, Словарь_Лесничеств AS SL WHERE SL.КодСубъектаРФ='{0}') 

 AS PART2 LEFT JOIN Данные_8ГЛР AS GLR8 ON (PART2.КодВидаРубок = GLR8.КодВидаРубок) AND (PART2.КодКЛ = GLR8.КодКЛ) AND (PART2.КодЛесничества = GLR8.КодЛесничества) AND (PART2.КодСубъектаРФ = GLR8.КодСубъектаРФ) WHERE (((GLR8.КодСубъектаРФ) Is Null))) 

AS PART3

{1} UNION SELECT GLR8.КодСубъектаРФ, GLR8.КодЛесничества, SP.КодКЛ, SP.КодВидаРубок, SP.Наименование, SP.Доступ, SP.Сумма, SP.Сумма2, SP.ЕдИзмЛ, SP.КодСтроки, GLR8.РЛОбъёмВсего, GLR8.РЛОбъёмХвИтого, GLR8.РЛОбъёмХвСосна, GLR8.РЛОбъёмХвЕль, GLR8.РЛОбъёмХвДругие, GLR8.РЛОбъёмТвИтого, GLR8.РЛОбъёмТвДуб, GLR8.РЛОбъёмТвБук, GLR8.РЛОбъёмТвДругие, GLR8.РЛОбъёмМяИтого, GLR8.РЛОбъёмМяБерёза, GLR8.РЛОбъёмМяОсина, GLR8.РЛОбъёмМяДругие, GLR8.ФОбъёмВсего, GLR8.ФОбъёмХвИтого, GLR8.ФОбъёмХвСосна, GLR8.ФОбъёмХвЕль, GLR8.ФОбъёмХвДругие, GLR8.ФОбъёмТвИтого, GLR8.ФОбъёмТвДуб, GLR8.ФОбъёмТвБук, GLR8.ФОбъёмТвДругие, GLR8.ФОбъёмМяИтого, GLR8.ФОбъёмМяБерёза, GLR8.ФОбъёмМяОсина, GLR8.ФОбъёмМяДругие FROM Сп_РасчётнаяЛесосека_8 AS SP RIGHT JOIN Данные_8ГЛР AS GLR8 ON (SP.КодВидаРубок = GLR8.КодВидаРубок) AND (SP.КодКЛ = GLR8.КодКЛ)) 

AS Base ON (Base.КодЛесничества = Словарь_Лесничеств.КодЛесничества) AND (Словарь_Лесничеств.КодСубъектаРФ = Base.КодСубъектаРФ);"
                },
                {
                    "14",
                    @"SELECT * FROM 

(SELECT * FROM 
(SELECT DTT14.КодСубъектаРФ, DTT14.КодЛесничества, DTT14.КодОбъектаЛС, '10' AS PRT, '' AS КодПороды, SPO14.Наименование, DTT14.НаименованиеУчЛесничества, DTT14.Урочище, 
	DTT14.Квартал, DTT14.Выделы, DTT14.Площадь, '' AS НаимПороды, 'нет' AS Аттестация, 'нет' AS Семеношение, 0 AS Количество FROM Сп_ОбъектЛС_14 AS SPO14 INNER JOIN Данные_14ГЛР AS DTT14 ON SPO14.КодОбъектаЛС = DTT14.КодОбъектаЛС
UNION 
SELECT DTP14.КодСубъектаРФ, DTP14.КодЛесничества, '' AS КодОбъектаЛС, '20' AS PRT, DTP14.КодПороды, '' AS Наименование, DTP14.НаименованиеУчЛесничества, 
	DTP14.Урочище, DTP14.Квартал, DTP14.Выделы, 0 AS Площадь, SPP.Наименование AS НаимПороды, IIf(DTP14.Аттестация,'да','нет') AS Аттестация, IIf(DTP14.Семеношение,'да','нет') 
	AS Семеношение, DTP14.Количество FROM Сп_Порода AS SPP INNER JOIN Данные_14ГЛР_Плюс AS DTP14 ON SPP.КодПороды = DTP14.КодПороды)
UNION
SELECT DTT14.КодСубъектаРФ, DTT14.КодЛесничества, DTT14.КодОбъектаЛС, '30' AS PRT, '' AS КодПороды, SPO14.Наименование, '' AS НаименованиеУчЛесничества, '' AS Урочище, 
		'' AS Квартал, '' AS Выделы, Sum(DTT14.Площадь) AS [Sum-Площадь], '' AS НаимПороды, '' AS Аттестация, '' AS Семеношение, 0 AS Количество 
		FROM Сп_ОбъектЛС_14 AS SPO14 INNER JOIN Данные_14ГЛР AS DTT14 ON SPO14.КодОбъектаЛС = DTT14.КодОбъектаЛС GROUP BY DTT14.КодСубъектаРФ,DTT14.КодЛесничества, DTT14.КодОбъектаЛС, '30', '', SPO14.Наименование, '', '', '', '', '', '', '', 0)
WHERE КодСубъектаРФ='{0}' {1}"
                },
                {
                    "17",
                    @"SELECT GLR.КодСубъектаРФ, GLR.КодЛесничества, Словарь_Лесничеств.НаименованиеЛесничества, GLR.КодТипаДороги, SP.[Наименование], GLR.[1ЛВ], GLR.[2ЛВ], 
	GLR.[3ЛВ], GLR.[4ЛВ], GLR.ВсегоЛВ, GLR.[1ЛХ], GLR.[2ЛХ], GLR.ВсегоЛХ, GLR.ВсегоОП, GLR.АрендаОП 
FROM Сп_ТипДороги_17 AS SP INNER JOIN (Данные_17ГЛР AS GLR INNER JOIN Словарь_Лесничеств ON (GLR.КодЛесничества = Словарь_Лесничеств.КодЛесничества) AND 
	(GLR.КодСубъектаРФ = Словарь_Лесничеств.КодСубъектаРФ)) ON SP.КодТипаДороги = GLR.КодТипаДороги 
 UNION SELECT PART1.* FROM (SELECT SP.КодСубъектаРФ AS КодСубъектаРФ, SL.КодЛесничества, SL.НаименованиеЛесничества, SP.КодТипаДороги, SP.Наименование, SP.[1ЛВ], 
	SP.[2ЛВ], SP.[3ЛВ], SP.[4ЛВ], SP.[ВсегоЛВ], SP.[1ЛХ], SP.[2ЛХ], SP.[ВсегоЛХ], SP.[ВсегоОП], SP.[АрендаОП] 
	FROM (SELECT '{0}' AS КодСубъектаРФ, Сп_ТипДороги_17.КодТипаДороги, Сп_ТипДороги_17.Наименование, 0 AS 1ЛВ, 0 AS 2ЛВ, 0 AS 3ЛВ, 0 AS 4ЛВ, 0 AS ВсегоЛВ, 
	0 AS 1ЛХ, 0 AS 2ЛХ, 0 AS ВсегоЛХ, 0 AS ВсегоОП, 0 AS АрендаОП FROM Сп_ТипДороги_17) 
	AS SP INNER JOIN Словарь_Лесничеств AS SL ON SP.КодСубъектаРФ = SL.КодСубъектаРФ) 
	AS PART1 LEFT JOIN (SELECT CODE.КодСубъектаРФ, CODE.КодЛесничества, CODE.КодТипаДороги FROM Данные_17ГЛР AS CODE) As CODE ON (PART1.КодТипаДороги = CODE.КодТипаДороги) 
	AND (PART1.КодЛесничества = CODE.КодЛесничества) AND (PART1.КодСубъектаРФ = CODE.КодСубъектаРФ) WHERE (((CODE.КодТипаДороги) Is Null){1}) ORDER BY GLR.КодЛесничества, GLR.КодТипаДороги;"
                }
            };
            strQueryMain = "";
            indColStart = 0;
            // For example "15" maps to 12: in that query the first twelve columns, up to Вкладки,
            // are keys and catalogue fields, which leaves the three volume columns editable.
            dict_indCol = new Dictionary<string, string>
            {
                {
                    "9",
                    "5"
                },
                {
                    "15",
                    "12"
                },
                {
                    "16",
                    "10"
                },
                {
                    "4",
                    "4"
                },
                {
                    "8",
                    "11"
                },
                {
                    "14",
                    "6"
                },
                {
                    "17",
                    "5"
                }
            };
            dict_cmbIndCur = new Dictionary<string, int>();
            isDirty = false;
            InitializeComponent();
        }

        //Форма переопределяет метод dispose для очистки списка компонентов.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                // Runs in finally, so the base form is disposed even if disposing the components
                // throws.
                base.Dispose(disposing);
            }
        }

        private void frmContracts_Load(object sender, EventArgs e)
        {
            // A missing GLR entry leaves settings null, and reading ProviderName below then
            // throws.
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["GLR"];
            strКодСубъектаРФ = ConfigurationManager.AppSettings["КодСубъектаРФ"];
            factory = DbProviderFactories.GetFactory(settings.ProviderName);
            conn = factory.CreateConnection();
            conn.ConnectionString = settings.ConnectionString;
            // Opened once here and reused by every Fill, Command and transaction until FormClosed.
            conn.Open();
            cmbLes.DisplayMember = "НаименованиеЛесничества";
            cmbLes.ValueMember = "КодЛесничества";
            // The region code goes in as a positional ? parameter. The value member КодЛесничества
            // is what cmbLes_SelectedIndexChanged later uses as the row filter.
            cmbLes.DataSource = Fill("SELECT КодЛесничества, НаименованиеЛесничества FROM Словарь_Лесничеств WHERE КодСубъектаРФ = ? ORDER BY КодЛесничества", strКодСубъектаРФ);
            // Keys are added in the dictionary's enumeration order, and setting SelectedIndex to 0
            // then raises SelectedIndexChanged on cmbForm.
            cmbForm.Items.AddRange(dict_Query.Keys.ToArray());
            cmbForm.SelectedIndex = 0;
        }

        private void cmbForm_SelectedIndexChanged(object sender, EventArgs e)
        {
            // On Yes the current table is saved before the switch; on No the edits are lost when
            // ShowTable reloads. The switch goes ahead whatever Save returns.
            if (isDirty && MessageBox.Show("Сохранить изменения?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Save();
            }
            string key = cmbForm.Text;
            // The region code is formatted straight into the SQL text, and {1} gets an empty
            // string.
            strQueryMain = string.Format(dict_Query[key], strКодСубъектаРФ, "");
            indColStart = int.Parse(dict_indCol[key]);
            ShowTable(key);
            int ind;
            // TryGetValue leaves ind at 0 for a form not yet visited, so that form opens on the
            // first forestry.
            dict_cmbIndCur.TryGetValue(key, out ind);
            // Guards against an empty forestry list, where index 0 would be out of range.
            if (ind < cmbLes.Items.Count)
            {
                cmbLes.SelectedIndex = ind;
            }
            // Called directly because assigning an unchanged SelectedIndex raises no event, yet
            // the newly bound table still needs its row filter.
            cmbLes_SelectedIndexChanged(cmbLes, EventArgs.Empty);
        }

        private void cmbLes_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable table = dgv.DataSource as DataTable;
            // The guard covers the time before any form table is bound and the moments when no
            // forestry is selected.
            if (table != null && cmbLes.SelectedIndex >= 0)
            {
                // TableName holds the form key set by ShowTable, so the index is remembered per
                // form.
                dict_cmbIndCur[table.TableName] = cmbLes.SelectedIndex;
                // Only the default view is filtered, and rows of other forestries stay in the
                // table. Forestry code 5, for example, gives the filter КодЛесничества = '5'.
                table.DefaultView.RowFilter = string.Format("КодЛесничества = '{0}'", cmbLes.SelectedValue);
            }
        }

        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any edit counts, even one that puts back the old value.
            isDirty = true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void frmContracts_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isDirty)
            {
                // Yes closes only if Save succeeds, No closes without saving, and Cancel keeps the
                // form open.
                switch (MessageBox.Show("Сохранить изменения?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        e.Cancel = !Save();
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }

        private void frmContracts_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closes the connection opened in Load.
            conn.Close();
        }

        private void ShowTable(string key)
        {
            // Each call runs the query anew, so unsaved edits in the previous table are discarded.
            DataTable table = Fill(strQueryMain);
            // The form key travels as the table name; Save and cmbLes_SelectedIndexChanged read it
            // back from dgv.DataSource.
            table.TableName = key;
            dgv.DataSource = table;
            // Locks the key and catalogue columns. The loop expects the grid to have at least
            // indColStart columns.
            for (int i = 0; i < indColStart; i++)
            {
                dgv.Columns[i].ReadOnly = true;
            }
            // Cleared after binding so the freshly loaded data counts as unchanged.
            isDirty = false;
        }

        // Saves every row of the region in the bound table, whichever forestry is shown.
        private bool Save()
        {
            DataTable table = (DataTable)dgv.DataSource;
            string key = table.TableName;
            // Repeated species rows stop the save before anything is deleted.
            if (key == "14" && !IsUnique14(table))
            {
                return false;
            }
            // Form 14 writes to two tables. Any other key maps to one table named after it, so "9"
            // gives Данные_9ГЛР.
            string[] names = key == "14" ? new[] { "Данные_14ГЛР", "Данные_14ГЛР_Плюс" } : new[] { "Данные_" + key + "ГЛР" };
            // WHERE 1 = 0 returns no rows but the full column list. These reads come before
            // BeginTransaction because Fill runs its command without a transaction.
            DataColumn[][] columns = names.Select(n => Fill("SELECT * FROM [" + n + "] WHERE 1 = 0").Columns.Cast<DataColumn>().ToArray()).ToArray();
            // Builds one INSERT per table that lists every column, each with a ? marker. Columns A
            // and B, for example, give INSERT INTO [T] ([A], [B]) VALUES (?, ?). Every target
            // column must also exist in the grid table, or the row lookup below throws.
            string[] inserts = names.Select((n, i) => string.Format("INSERT INTO [{0}] ([{1}]) VALUES ({2})", n, string.Join("], [", columns[i].Select(c => c.ColumnName)), string.Join(", ", columns[i].Select(c => "?")))).ToArray();
            using (DbTransaction tr = conn.BeginTransaction())
            {
                foreach (string n in names)
                {
                    // The region's stored rows are deleted first, and the table's rows then
                    // replace them wholesale.
                    Command(tr, "DELETE FROM [" + n + "] WHERE КодСубъектаРФ = ?", strКодСубъектаРФ).ExecuteNonQuery();
                }
                foreach (DataRow row in table.Rows)
                {
                    // Only form 14 has a PRT column, so other forms are treated as '10' and go to
                    // their single table.
                    string prt = key == "14" ? row["PRT"].ToString() : "10";
                    // Skips rows of other regions, which several queries return, and the '30' sum
                    // rows, which are computed rather than stored.
                    if (row["КодСубъектаРФ"].ToString() != strКодСубъектаРФ || prt == "30")
                    {
                        continue;
                    }
                    // '20' species rows go to Данные_14ГЛР_Плюс, and everything else goes to the
                    // first table.
                    int i = prt == "20" ? 1 : 0;
                    // Values follow the target table's column order so they match the INSERT's ?
                    // markers. The query turned Аттестация and Семеношение into 'да'/'нет' text,
                    // so for species rows they become booleans again: 'да' gives true and anything
                    // else false.
                    object[] values = columns[i].Select(c => i == 1 && (c.ColumnName == "Аттестация" || c.ColumnName == "Семеношение") ? (object)(row[c.ColumnName].ToString() == "да") : row[c.ColumnName]).ToArray();
                    // If any statement throws, the method leaves before Commit, so this save
                    // commits nothing.
                    Command(tr, inserts[i], values).ExecuteNonQuery();
                }
                tr.Commit();
            }
            // Reloading gives an unfiltered table and clears isDirty, so the next call applies the
            // forestry filter again.
            ShowTable(key);
            cmbLes_SelectedIndexChanged(cmbLes, EventArgs.Empty);
            return true;
        }

        // The UNION of form 14 would fold two equal '20' records into one, so they are refused.
        private bool IsUnique14(DataTable table)
        {
            // The filter is cleared so dgv.Rows holds the rows of every forestry. The finally
            // block restores it, even after an early return.
            string filter = table.DefaultView.RowFilter;
            table.DefaultView.RowFilter = "";
            try
            {
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    // Only species rows ('20') are checked.
                    if (row.Cells["PRT"].Value.ToString() != "20")
                    {
                        continue;
                    }
                    // Six grid fields make up the key, and the region code is not one of them.
                    RowKey rowKey = new RowKey();
                    rowKey.КодЛесничества = row.Cells["КодЛесничества"].Value.ToString();
                    rowKey.КодПороды = row.Cells["КодПороды"].Value.ToString();
                    rowKey.НаименованиеУчЛесничества = row.Cells["НаименованиеУчЛесничества"].Value.ToString();
                    rowKey.Урочище = row.Cells["Урочище"].Value.ToString();
                    rowKey.Квартал = row.Cells["Квартал"].Value.ToString();
                    rowKey.Выделы = row.Cells["Выделы"].Value.ToString();
                    // Each species row is checked against the whole grid, and a count above one is
                    // treated as a repeat.
                    if (dgv.Rows.Cast<DataGridViewRow>().Count(r => rowKey.IsMatchingRow(r)) > 1)
                    {
                        // Only the first repeat found is reported, and Save then stops.
                        MessageBox.Show(string.Format("Запись повторяется: {0}, {1}, {2}, {3}, {4}, {5}", rowKey.КодЛесничества, rowKey.КодПороды, rowKey.НаименованиеУчЛесничества, rowKey.Урочище, rowKey.Квартал, rowKey.Выделы), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                return true;
            }
            finally
            {
                table.DefaultView.RowFilter = filter;
            }
        }

        private DataTable Fill(string sql, params object[] values)
        {
            // A new adapter is made for each call, and its select command runs without a
            // transaction.
            DbDataAdapter adapter = factory.CreateDataAdapter();
            adapter.SelectCommand = Command(null, sql, values);
            DataTable table = new DataTable();
            adapter.Fill(table);
            return table;
        }

        private DbCommand Command(DbTransaction tr, string sql, params object[] values)
        {
            // Every command runs on the one shared connection; tr is null outside Save's
            // transaction.
            DbCommand command = conn.CreateCommand();
            command.Transaction = tr;
            command.CommandText = sql;
            // Parameters are unnamed and added in order, so the values must follow the order of
            // the ? markers in sql.
            foreach (object value in values)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.Value = value;
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }
}
