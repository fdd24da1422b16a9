CREATE TABLE Словарь_Лесничеств (КодСубъектаРФ TEXT, КодЛесничества TEXT, НаименованиеЛесничества TEXT);
CREATE TABLE Словарь_УчастковыхЛесничеств (КодСубъектаРФ TEXT, КодЛесничества TEXT, НаименованиеУчЛесничества TEXT);
CREATE TABLE Сп_ВидПраваПользования (КодВидПраваПользования TEXT, ВидПраваПользования TEXT);
CREATE TABLE Сп_ВидыМероприятий_15 (КодВидыМероприятий TEXT, Наименование TEXT, ЕдИзмЛ TEXT, Доступ BOOLEAN, КодСтроки TEXT, Сумма TEXT, Сумма2 TEXT, Меньше TEXT, Вкладки TEXT);
CREATE TABLE Сп_ВидыМероприятий_16 (КодВидыМероприятий TEXT, Наименование TEXT, ЕдИзмЛ TEXT, Доступ BOOLEAN, КодСтроки TEXT, БольшеСуммы TEXT, Вкладки TEXT);
CREATE TABLE Сп_РасчётнаяЛесосека_8 (КодКЛ TEXT, КодВидаРубок TEXT, Наименование TEXT, Доступ BOOLEAN, Сумма TEXT, Сумма2 TEXT, ЕдИзмЛ TEXT, КодСтроки TEXT);
CREATE TABLE Сп_ОбъектЛС_14 (КодОбъектаЛС TEXT, Наименование TEXT);
CREATE TABLE Сп_Порода (КодПороды TEXT, Наименование TEXT);
CREATE TABLE Сп_ТипДороги_17 (КодТипаДороги TEXT, Наименование TEXT);
CREATE TABLE Данные_4ГЛР (КодСубъектаРФ TEXT, КодЛесничества TEXT, НаименованиеУчЛесничества TEXT, РеквизитМатНомер TEXT, РеквизитМатДата DATE, РеквизитКоНомер TEXT, РеквизитКоДата DATE,
    Площадь DOUBLE, КолКвартал INTEGER, КолВыдел INTEGER, ПлощадьКроме DOUBLE);
CREATE TABLE Данные_8ГЛР (КодСубъектаРФ TEXT, КодЛесничества TEXT, КодКЛ TEXT, КодВидаРубок TEXT,
    РЛОбъёмВсего DOUBLE, РЛОбъёмХвИтого DOUBLE, РЛОбъёмХвСосна DOUBLE, РЛОбъёмХвЕль DOUBLE, РЛОбъёмХвДругие DOUBLE, РЛОбъёмТвИтого DOUBLE, РЛОбъёмТвДуб DOUBLE,
    РЛОбъёмТвБук DOUBLE, РЛОбъёмТвДругие DOUBLE, РЛОбъёмМяИтого DOUBLE, РЛОбъёмМяБерёза DOUBLE, РЛОбъёмМяОсина DOUBLE, РЛОбъёмМяДругие DOUBLE,
    ФОбъёмВсего DOUBLE, ФОбъёмХвИтого DOUBLE, ФОбъёмХвСосна DOUBLE, ФОбъёмХвЕль DOUBLE, ФОбъёмХвДругие DOUBLE, ФОбъёмТвИтого DOUBLE, ФОбъёмТвДуб DOUBLE,
    ФОбъёмТвБук DOUBLE, ФОбъёмТвДругие DOUBLE, ФОбъёмМяИтого DOUBLE, ФОбъёмМяБерёза DOUBLE, ФОбъёмМяОсина DOUBLE, ФОбъёмМяДругие DOUBLE);
CREATE TABLE Данные_9ГЛР (КодСубъектаРФ TEXT, КодЛесничества TEXT, КодВидПраваПользования TEXT, ДревесинаГа DOUBLE, Древесина DOUBLE, ДревОст DOUBLE, Живица DOUBLE,
    НедрРес DOUBLE, ПищРес DOUBLE, Охота DOUBLE, СелХоз DOUBLE, Наука DOUBLE, Рекреац DOUBLE, ЛеснПлант DOUBLE, ПлодЯгод DOUBLE, Геолог DOUBLE, Водохран DOUBLE,
    ЛинОбъект DOUBLE, ДревИные DOUBLE, Религия DOUBLE, Саженцы DOUBLE, ИныеВиды DOUBLE, ИзыскательскиеРаботы DOUBLE);
CREATE TABLE Данные_14ГЛР (КодСубъектаРФ TEXT, КодЛесничества TEXT, КодОбъектаЛС TEXT, НаименованиеУчЛесничества TEXT, Урочище TEXT, Квартал TEXT, Выделы TEXT, Площадь DOUBLE);
CREATE TABLE Данные_14ГЛР_Плюс (КодСубъектаРФ TEXT, КодЛесничества TEXT, КодПороды TEXT, НаименованиеУчЛесничества TEXT, Урочище TEXT, Квартал TEXT, Выделы TEXT,
    Аттестация BOOLEAN, Семеношение BOOLEAN, Количество INTEGER);
CREATE TABLE Данные_15ГЛР (КодСубъектаРФ TEXT, КодЛесничества TEXT, КодВидыМероприятий TEXT, ОбъёмУстан DOUBLE, ОбъёмВыполнение DOUBLE, ОбъёмВыполнениеЛица DOUBLE);
CREATE TABLE Данные_16ГЛР (КодСубъектаРФ TEXT, КодЛесничества TEXT, КодВидыМероприятий TEXT, ОбъёмУстан DOUBLE, ОбъёмВыполнение DOUBLE, ОбъёмВыполнениеЛица DOUBLE);
CREATE TABLE Данные_17ГЛР (КодСубъектаРФ TEXT, КодЛесничества TEXT, КодТипаДороги TEXT, [1ЛВ] DOUBLE, [2ЛВ] DOUBLE, [3ЛВ] DOUBLE, [4ЛВ] DOUBLE, ВсегоЛВ DOUBLE,
    [1ЛХ] DOUBLE, [2ЛХ] DOUBLE, ВсегоЛХ DOUBLE, ВсегоОП DOUBLE, АрендаОП DOUBLE);
