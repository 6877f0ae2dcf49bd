namespace Qualero.LineGene.Models
{
    using System;

    /// <summary>
    /// 模型加载异常
    /// </summary>
    public class ModelFileLoadException : Exception
    {
        /// <summary>
        /// 初始化ModelFileLoadException类的新实例
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="innerException">异常信息</param>
        public ModelFileLoadException(string filePath, Exception innerException)
            : base(I18nHelper.GetMessage("FailedToLoadModelFileA", filePath), innerException)
        {
        }
    }
}
