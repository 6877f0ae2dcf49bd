/*
 * Keeps a set of column definitions and, for each category name, an ordered list of column names
 * stored as one comma-joined string in a property table. GetColumnNames splits that string once
 * and caches the array per category, and SetColumnNames updates both the cache and the table.
 * GetColumns and GetMeltColumns map the names to definitions in Columns and drop names that have
 * no matching definition. Freeze blocks SetColumnNames and replacing Columns, and it also freezes
 * the collection itself. Only the table and the definitions are compared, cloned and serialized;
 * the cache is rebuilt on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 列设置
    /// </summary>
    [Serializable]
    public class ColumnSetting : ICesModel<ColumnSetting>,
        ISerializable
    {
        #region public members

        /// <summary>
        /// 冻结
        /// </summary>
        public void Freeze()
        {
            // Columns is read through its getter, so freezing also creates the collection if it
            // did not exist.
            IsFrozen = true;
            Columns.Freeze();
        }

        /// <summary>
        /// 解冻
        /// </summary>
        public void Unfreeze()
        {
            IsFrozen = false;
            Columns.Unfreeze();
        }

        /// <summary>
        /// 是否冻结
        /// </summary>
        public bool IsFrozen
        {
            get;
            private set;
        }

        /// <summary>
        /// 如果已冻结，抛异常
        /// </summary>
        protected virtual void CheckFrozenState()
        {
            // Guards SetColumnNames and the Columns setter; reads and edits inside the collection
            // are not checked here.
            if (IsFrozen)
            {
                throw new Exception("Collection has been frozen.");
            }
        }

        /// <summary>
        /// <see cref="ColumnDefCollection"/>
        /// </summary>
        public ColumnDefCollection Columns
        {
            get
            {
                if (_columns == null)
                {
                    _columns = new ColumnDefCollection();
                }
                return _columns;
            }
            set
            {
                // Replacing the collection is refused once frozen; edits inside it depend on the
                // collection's own Freeze.
                CheckFrozenState();
                _columns = value;
            }
        }

        /// <summary>
        /// 获取指定类别中各列的名称
        /// </summary>
        /// <param name="categoryName">列类别标识</param>
        /// <returns>各列名称</returns>
        public string[] GetColumnNames(string categoryName)
        {
            // On a miss the table value is split and cached. A missing key becomes "", which
            // splits into one empty name, so GetColumns later returns an empty array rather than
            // null. For example, stored "Name,Ct" caches ["Name", "Ct"].
            if (!_columnNameCache.ContainsKey(categoryName))
            {
                var names = _properties.Get(categoryName);
                names = names ?? string.Empty;
                _columnNameCache.Add(categoryName, names.Split(','));
            }
            return _columnNameCache[categoryName];
        }

        /// <summary>
        /// 设置指定类别中的列
        /// </summary>
        /// <param name="categoryName">列类别标识</param>
        /// <param name="columnNames">各列名称</param>
        public void SetColumnNames(string categoryName, string[] columnNames)
        {
            CheckFrozenState();

            if (columnNames == null ||
                columnNames.Length == 0)
            {
                // The cache keeps the null or empty array given, so GetColumnNames returns exactly
                // that, and GetColumns returns null, until the object is rebuilt from the table.
                _columnNameCache[categoryName] = columnNames;
                _properties.Set(categoryName, null);
                return;
            }

            // Names are joined with commas, so a comma inside a name would split it in two on
            // read. The check runs before any change, so a rejected call leaves cache and table
            // untouched; a null element throws here.
            if (columnNames.Any(x => x.IndexOf(',') >= 0))
            {
                throw new ArgumentException("Column contains illegal characters");
            }

            _columnNameCache[categoryName] = columnNames;
            _properties.Set(categoryName,
                            string.Join(",", columnNames));
        }

        /// <summary>
        /// 获取指定类别中的列
        /// </summary>
        /// <param name="categoryName">列类别标识</param>
        /// <returns><see cref="ColumnDef"/> 集合</returns>
        public IEnumerable<ColumnDef> GetColumns(string categoryName)
        {
            if (Columns == null)
            {
                return null;
            }

            var columnNames = GetColumnNames(categoryName);
            if (columnNames == null ||
                columnNames.Length == 0)
            {
                return null;
            }
             
            // Keeps the order of the name list. Each name takes the first definition with exactly
            // that Name, and names without one are dropped.
            return columnNames.Select(
                x => Columns.FirstOrDefault(clmn => clmn.Name == x))
                .Where(x=>x!=null)
                .ToArray();
        }

        /// <summary>
        /// 获取指定类别中除参考浓度外的列
        /// </summary>
        /// <param name="categoryName">列类别标识</param>
        /// <returns><see cref="ColumnDef"/> 集合</returns>
        public IEnumerable<ColumnDef> GetMeltColumns(string categoryName)
        {
            if (Columns == null)
            {
                return null;
            }

            // Same lookup as GetColumns but without the reference concentration column; if that
            // was the only name, null is returned.
            var columnNames = (GetColumnNames(categoryName) ?? new string[0])
                .Where(x => x != KnownColumns.ReferenceConcentration)
                .ToArray();
            if (columnNames == null || columnNames.Length == 0)
            {
                return null;
            }

            return columnNames.Select(
                x => Columns.FirstOrDefault(clmn => clmn.Name == x))
                .Where(x => x != null)
                .ToArray();
        }

        #endregion public members

        #region ctor

        /// <summary>
        /// 构造函数
        /// </summary>
        public ColumnSetting()
        {
            _properties = new StringProperties();
        }

        #endregion ctor

        #region ICesModel Members

        /// <summary>
        /// 判断是否和另一个对象相等
        /// </summary>
        /// <param name="other">另一个对象</param>
        /// <returns>是否相等</returns>
        public bool AreEqual(ColumnSetting other)
        {
            // The name cache is not compared, since it is derived from the table.
            return this._properties.AreEqual(other._properties) &&
                   CesModelHelper.AreEqual(Columns, other.Columns);
        }

        /// <summary>
        /// 创建一个当前对象的完整克隆
        /// </summary>
        /// <returns>克隆</returns>
        public ColumnSetting DeepClone()
        {
            // The clone starts unfrozen and with an empty name cache.
            var result = new ColumnSetting
            {
                _properties = _properties
                    .DeepClone(),
                Columns = CesModelHelper.DeepClone(Columns)
            };
            return result;
        }

        #endregion ICesModel Members

        #region ISerializable Members

        /// <summary>
        /// 反序列化的构造方法
        /// </summary>
        protected ColumnSetting(
            SerializationInfo info,
            StreamingContext context)
        {
            AppDebuger.Debug.Out("ChannelConfig diserialize.");
            var schema = info.GetInt32("schema");
            _properties = info.GetValue<StringProperties>("Properties");
            // Definitions are stored under the key "Fields"; assigning through the setter works
            // here because a new object is not frozen.
            Columns = info.GetValue<ColumnDefCollection>("Fields");
        }

        /// <summary>
        /// 返回序列化所需要的数据
        /// </summary>
        public virtual void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Properties", _properties);
            info.AddValue("Fields", Columns);
        }

        #endregion ISerializable Members

        #region others

        private StringProperties _properties;
        private ColumnDefCollection _columns;

        /// <summary>
        /// Per-category results of splitting the table's comma-joined names; not serialized,
        /// compared or cloned.
        /// </summary>
        private Dictionary<string, string[]> _columnNameCache =
            new Dictionary<string, string[]>();
        private const int schema = 1;

        #endregion others
    }
}
