/*
 * Stores a model of type T as a plain ASCII flag followed by a GZip stream that holds the
 * serialized model and, optionally, a StringProperties object after it. Load checks the flag first
 * and throws ModelDeserializeException with ErrFlag on a mismatch. Any failure while reading the
 * body is wrapped with ErrContent. Saving to a path writes to a temporary file beside an existing
 * one and swaps it in only after the write succeeds. A null or empty flag turns off both writing
 * and checking of the header.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using Qualero.LineGene.Models.Serialization;
using System.IO.Compression;

namespace Qualero.LineGene.Models
{
    public class ModelSerializer<T>
        where T : class
    {
        #region fields & Properties

        public readonly string ModelFlag;
        #endregion

        public ModelSerializer(string flag)
        {
            ModelFlag = flag;
        }

        public T Load(String path)
        {
            // The file stream is opened here and disposed when loading ends, whether it succeeds
            // or throws.
            using (FileStream fs = File.OpenRead(path))
            {
                return Load(fs);
            }
        }

        /// <summary>
        /// 重载版本，加载字符串数据
        /// </summary>
        /// <param name="path"></param>
        /// <param name="exProperties"></param>
        /// <returns></returns>
        public T Load(String path, out StringProperties exProperties)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                return Load(fs,out exProperties);
            }
        }

        public T Load(Stream stream)
        {
            // The flag check is outside the try, so a wrong header surfaces as ErrFlag instead of
            // being rewrapped as ErrContent.
            ValidateModelFlag(stream);

            try
            {
                // Disposing the GZipStream also closes the caller's stream, because it is not
                // created with leaveOpen.
                using (GZipStream gs = new GZipStream(stream, CompressionMode.Decompress))
                {
                    IFormatter formatter = SerializationHelper.CreateFormatter(typeof(T));
                    return (T)formatter.Deserialize(gs);
                }
            }
            catch (Exception ex)
            {
                throw new ModelDeserializeException(ModelDeserializeException.ErrContent, ModelFlag, ex);
            }
        }

        /// <summary>
        /// 重载版本，加载字符串数据
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="exProperties"></param>
        /// <returns></returns>
        public T Load(Stream stream, out StringProperties exProperties)
        {
            ValidateModelFlag(stream);

            try
            {
                using (GZipStream gs = new GZipStream(stream, CompressionMode.Decompress))
                {
                    //先反序列化model
                    IFormatter formatter = SerializationHelper.CreateFormatter(typeof(T));
                    // The model and the properties are read one after the other from the same
                    // decompressed stream, in the order Save wrote them. A file saved without
                    // properties fails on the second read and is reported as ErrContent.
                    T model = (T)formatter.Deserialize(gs);

                    //再反序列化字符串键值对
                    formatter = SerializationHelper.CreateFormatter(typeof(StringProperties));
                    exProperties = (StringProperties)formatter.Deserialize(gs);

                    return model;
                }
            }
            catch (Exception ex)
            {
                throw new ModelDeserializeException(ModelDeserializeException.ErrContent, ModelFlag, ex);
            }
        }
        
        private void ValidateModelFlag(Stream stream)
        {
            if (string.IsNullOrEmpty(ModelFlag))
                return;

            // Reads exactly as many bytes as the flag has characters, leaving the stream at the
            // start of the compressed body; for example, a 10-character flag consumes 10 bytes.
            var bytes = new byte[ModelFlag.Length];
            stream.Read(bytes, 0, bytes.Length);

            var flag = Encoding.ASCII.GetString(bytes);
            if (flag != ModelFlag)
            {
                throw new ModelDeserializeException(ModelDeserializeException.ErrFlag, ModelFlag);
            }
        }

        public void Save(String path, T model, StringProperties exProperties = null)
        {
            // The path is made absolute so GetDirectoryName returns a real directory, and a
            // missing one is created.
            path = Path.GetFullPath(path);

            var dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

            //如果源文件存在，则先改名，保存完成后再删除，防止保存错误时丢失数据
            string savePath = path;
            if (File.Exists(path))
            {
                //判断文件是否处于异常状态，如果处于异常状态，则引发异常
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
                {
                }

                // Any leftover temporary file is removed before writing a new one.
                savePath = path + ".temp";
                File.Delete(savePath);
            }

            try
            {
                //首先另存至新文件，或保存到原始文件执行覆盖
                using (FileStream fs = new FileStream(savePath, FileMode.Create))
                {
                    Save(fs, model, exProperties);
                }

                // A file that did not exist before is written in place, so no swap is needed.
                if (savePath == path) return;

                //执行改名
                var movedOrgFile = path + ".bak";
                // The swap renames the original to .bak, moves the new file into place, then
                // deletes .bak. If moving the new file fails, the previous content is still in
                // .bak.
                if (File.Exists(path))
                {
                    File.Delete(movedOrgFile);
                    File.Move(path, movedOrgFile);
                }
                File.Move(savePath, path);
                File.Delete(movedOrgFile);
            }
            finally
            {
                // After a successful move the temporary file no longer exists, and File.Delete
                // does nothing for a missing file. After a failure, this removes the partial
                // write.
                if (savePath != path) File.Delete(savePath);
            }
        }

        public void Save(Stream stream, T model, StringProperties exProperties = null)
        {
            // The flag is written uncompressed so it can be checked or detected without
            // decompressing.
            if (!string.IsNullOrEmpty(ModelFlag))
            {
                var bytes = Encoding.ASCII.GetBytes(ModelFlag);
                stream.Write(bytes, 0, bytes.Length);
            }

            // Disposing the GZipStream flushes the compressed data and closes the target stream,
            // so nothing can be written to the stream afterwards.
            using (GZipStream gs = new GZipStream(stream, CompressionMode.Compress))
            {
                IFormatter formatter = SerializationHelper.CreateFormatter(typeof(T));
                formatter.Serialize(gs, model);

                //序列化字符串键值对
                if (exProperties != null)
                {
                    formatter = SerializationHelper.CreateFormatter(typeof(StringProperties));
                    formatter.Serialize(gs, exProperties);
                }
            }
        }
    }
}
