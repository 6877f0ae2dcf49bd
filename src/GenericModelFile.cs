/*
 * Loads and saves a single model of type T at the path given to the constructor, through a
 * ModelSerializer keyed by the model flag, and stamps that path onto models that implement
 * IWithFileName.
 */
namespace Qualero.LineGene.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 模型文件操作
    /// </summary>
    /// <typeparam name="T">模型类型</typeparam>
    public class GenericModelFile<T> : BaseModelFile, IModelFile<T> where T : class, ISerializable
    {
        /// <summary>
        /// 初始化GenericModelFile类的新实例
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="modelFlag">模型标识</param>
        public GenericModelFile(string filePath, string modelFlag)
            : base(filePath, modelFlag)
        {
        }

        /// <summary>
        /// 加载模型
        /// </summary>
        /// <returns>返回模型</returns>
        public virtual T Load()
        {
            try
            {
                var serializer = new ModelSerializer<T>(this.ModelFlag);
                var model = serializer.Load(this.FilePath);
                this.SetFileName(model as IWithFileName);
                return model;
            }
            catch (ModelDeserializeException ex)
            {
                // Only deserialization failures are rewrapped, as ModelFileLoadException carrying
                // the file path; other exceptions pass through unchanged.
                throw new ModelFileLoadException(this.FilePath, ex);
            }
        }

        /// <summary>
        /// 保存模型
        /// </summary>
        /// <param name="data">模型</param>
        public virtual void Save(T data)
        {
            // No extension properties are written. The file name is stamped onto data only after
            // the serializer returns, so a save that throws leaves it untouched.
            var serializer = new ModelSerializer<T>(this.ModelFlag);
            serializer.Save(this.FilePath, data, null);
            this.SetFileName(data as IWithFileName);
        }
    }
}
