using System;

namespace Water.Architecture2.IDAL
{
    /// <summary>
    /// 描述Where字段的特征
    /// </summary>
    [Serializable]
    public struct WhereField
    {
        /// <summary>
        /// Where字段名
        /// </summary>
        private String name;
        /// <summary>
        /// Where字段值
        /// </summary>
        private Object value;
        /// <summary>
        /// 是否带有自定义操作
        /// </summary>
        private Boolean isOperator;
        /// <summary>
        /// 自定义操作
        /// </summary> 
        private OperatorType _operator;
        /// <summary>
        /// 其它条件
        /// </summary> 
        private String whereClause;
        /// <summary>
        /// 是否忽略大小写
        /// </summary> 
        private bool ignoreCase;
        /// <summary>
        /// 获取或设置Where字段名
        /// </summary>
        public String Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 获取或设置Where字段值
        /// </summary>
        public Object Value
        {
            get { return value; }
            // The setter's implicit parameter is also named value, so the field needs this.
            set { this.value = value; }
        }
        /// <summary>
        /// 获取或设置是否带有自定义操作
        /// </summary>
        public Boolean IsOperator
        {
            get { return isOperator; }
            // Setting the flag does not clear or fill the other kind's fields.
            set { isOperator = value; }
        }
        /// <summary>
        /// 获取或设置自定义操作
        /// </summary>
        public OperatorType Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        /// <summary>
        /// 获取或设置其它条件
        /// </summary>
        public string WhereClause
        {
            get { return whereClause; }
            set { this.whereClause = value; }
        }
        /// <summary>
        ///  获取或设置是否忽略大小写
        /// </summary>
        public bool IgnoreCase
        {
            get { return ignoreCase; }
            set { this.ignoreCase = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">Where字段名</param>
        /// <param name="value">Where字段值</param>
        /// <param name="_operator">自定义操作</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        public WhereField(String name, Object value, OperatorType _operator, bool ignoreCase)
        {
            // Struct constructors must assign all six fields before returning, so each overload
            // sets every field, including ones unused by its kind of condition. A default
            // WhereField has isOperator false and null name and whereClause.
            this.name = name;
            this.value = value;
            this._operator = _operator;
            whereClause = String.Empty;
            // True marks a field comparison; whereClause is set to empty rather than left null.
            isOperator = true;
            this.ignoreCase = ignoreCase;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">Where字段名</param>
        /// <param name="value">Where字段值</param>
        /// <param name="_operator">自定义操作</param>
        public WhereField(String name, Object value, OperatorType _operator)
        {
            this.name = name;
            this.value = value;
            this._operator = _operator;
            whereClause = String.Empty;
            isOperator = true;
            // This overload is always case-sensitive, matching ignoreCase false in the
            // four-argument overload.
            this.ignoreCase = false;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="whereClause">其它的选择条件</param>
        public WhereField(String whereClause)
        {
            name = String.Empty;
            value = null;
            // Equals is only a placeholder here; isOperator false marks this as a free-form
            // condition.
            _operator = OperatorType.Equals;
            this.whereClause = whereClause;
            isOperator = false;
            this.ignoreCase = false;
        }
    }
}
