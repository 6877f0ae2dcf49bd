namespace Qualero.LineGene.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 模型文件数据
    /// </summary>
    /// <typeparam name="T">泛型模型数据</typeparam>
    public class ModelFile2Data<T> where T : class, ISerializable
    {
        /// <summary>
        /// 获取模型数据
        /// </summary>
        public T Model { get; protected set; }

        /// <summary>
        /// 获取扩展属性
        /// </summary>
        public StringProperties Properties { get; protected set; }

        /// <summary>
        /// 初始化ModelFile2Data类的新实例
        /// </summary>
        /// <param name="model">模型数据</param>
        /// <param name="properties">扩展属性</param>
        public ModelFile2Data(T model, StringProperties properties)
        {
            // This holds the model together with the properties saved beside it, such as SaveTime.
            // Both are set only here or by a subclass.
            this.Model = model;
            this.Properties = properties;
        }
    }
}
