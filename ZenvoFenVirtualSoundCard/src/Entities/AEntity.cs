using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace ZenvoFen.VirtualSoundCard.Entities
{
    /// <summary>
    /// Базовый класс для всех сущностей
    /// </summary>
    public abstract class AEntity
    {
        /// <summary>
        /// Объект для обращения к данным сущности
        /// </summary>
        protected DataRow m_row;

        /// <summary>
        /// Версия данных, с которой работает сущность
        /// </summary>
        public DataRowVersion RowVersion { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="row">Данные сущности</param>
        public AEntity( DataRow row )
        {
            m_row = row;
            // Default reads the proposed value during an edit and the current value otherwise. Set
            // Original to read a row's values from before its changes, for example after Delete.
            RowVersion = DataRowVersion.Default;
        }

        /// <summary>
        /// Создает и заполняет список сущностей
        /// </summary>
        /// <typeparam name="T">Тип сущности</typeparam>
        /// <param name="view">Выборка данных</param>
        public static List<T> CreateEntities<T>( DataView view ) where T: AEntity
        {
            List<T> res = new List<T>();

            // A null view yields an empty list, never null.
            if (view == null)
                return res;

            Type t = typeof( T );
            // T must have a public constructor taking exactly one DataRow; otherwise ci is null
            // and the Invoke below throws.
            ConstructorInfo ci = t.GetConstructor( new[] { typeof( DataRow ) } );
            T item;

            foreach (DataRowView row in view)
            {
                item = ci.Invoke( new object[] { row.Row } ) as T;
                res.Add( item );
            }

            return res;
        }

        /// <summary>
        /// Создает первую найденную сущность
        /// </summary>
        /// <typeparam name="T">Тип сущности</typeparam>
        /// <param name="view">Выборка данных</param>
        public static T CreateFirstEntity<T>( DataView view ) where T: AEntity
        {
            // A null or empty view returns null, so callers must check the result.
            if (view == null || view.Count == 0)
                return null;

            Type t = typeof( T );
            ConstructorInfo ci = t.GetConstructor( new[] { typeof( DataRow ) } );

            // Only the first row in the view's current sort and filter order is used.
            return ci.Invoke( new object[] { view[0].Row } ) as T ;
        }

        /// <summary>
        /// Удаляет текущую сущность из БД
        /// </summary>
        public void Delete()
        {
            // An added row is removed from the table at once. Any other row is only marked
            // Deleted, and its Current values can no longer be read.
            m_row.Delete();
        }

        /// <summary>
        /// Получает значение типа <typeparamref name="T"/> из строки.
        /// </summary>
        /// <typeparam name="T">Тип перечисления</typeparam>
        /// <param name="value">Строковое значение элемента перечисления</param>
        public static T GetEnum<T>( string value )
        {
            // Matching ignores case; a name that is not in the enum throws ArgumentException.
            return (T) Enum.Parse( typeof( T ), value, true /*ignore case*/ );
        }

        /// <summary>
        /// Строка данных
        /// </summary>
        public DataRow Row
        {
            get { return m_row; }
        }
    }
}
