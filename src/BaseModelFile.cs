namespace Qualero.LineGene.Models
{
    using System.IO;

    /// <summary>
    /// 模型文件
    /// </summary>
    public class BaseModelFile
    {
        /// <summary>
        /// 模型标识
        /// </summary>
        protected readonly string ModelFlag;

        /// <summary>
        /// 获取文件路径
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// 初始化BaseModelFile类的新实例
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="modelFlag">模型标识</param>
        protected BaseModelFile(string filePath, string modelFlag)
        {
            this.FilePath = filePath;
            this.ModelFlag = modelFlag;
        }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        /// <returns>是否存在</returns>
        public bool Exists()
        {
            // File.Exists returns false instead of throwing when the path is null, empty or
            // inaccessible.
            return File.Exists(this.FilePath);
        }

        protected void SetFileName(IWithFileName data)
        {
            // Only models implementing IWithFileName record their path. A null argument, such as
            // the result of a failed "as" cast, is ignored.
            if (data != null)
            {
                data.FileName = this.FilePath;
            }
        }
    }
}
