/*
 * Works like GenericModelFile but also carries a StringProperties bag beside the model. Load
 * returns both wrapped in ModelFile2Data, and Save always writes the bag with a SaveTime entry
 * added.
 */
namespace Qualero.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 模型文件操作
    /// </summary>
    /// <typeparam name="T">模型类型</typeparam>
    public class GenericModelFile2<T> : BaseModelFile, IModelFile2<T> where T : class, ISerializable
    {
        /// <summary>
        /// 初始化GenericModelFile2类的新实例
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="modelFlag">模型标识</param>
        public GenericModelFile2(string filePath, string modelFlag)
            : base(filePath, modelFlag)
        {
        }

        /// <summary>
        /// 加载模型
        /// </summary>
        /// <returns>加载后的模型</returns>
        public ModelFile2Data<T> Load()
        {
            try
            {
                ModelSerializer<T> serializer = new ModelSerializer<T>(ModelFlag);
                StringProperties properties;
                // The serializer returns the stored extension properties through the out parameter
                // along with the model.
                var model = serializer.Load(FilePath, out properties);
                this.SetFileName(model as IWithFileName);
                return new ModelFile2Data<T>(model, properties);
            }
            catch (ModelDeserializeException ex)
            {
                // Only ModelDeserializeException is rewrapped with the file path; other failures
                // propagate as thrown.
                throw new ModelFileLoadException(FilePath, ex);
            }
        }

        /// <summary>
        /// 保存模型
        /// </summary>
        /// <param name="data">模型</param>
        public void Save(T data)
        {
            this.Save(data, null);
        }

        /// <summary>
        /// 保存模型
        /// </summary>
        /// <param name="data">模型</param>
        /// <param name="properties">扩展属性</param>
        public void Save(T data, StringProperties properties)
        {
            // A null bag is replaced so the SaveTime entry can always be written.
            if (properties == null)
            {
                properties = new StringProperties();
            }

            // Overwrites any caller-supplied SaveTime with the local time in a fixed pattern. A
            // non-null bag from the caller is modified in place, so the caller sees the new entry.
            properties["SaveTime"] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

            var serializer = new ModelSerializer<T>(ModelFlag);
            serializer.Save(FilePath, data, properties);
            this.SetFileName(data as IWithFileName);
        }
    }
}
