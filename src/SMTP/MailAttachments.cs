/*
 * Keeps a list of at most ten attachment file paths, readable by index and count. A path is
 * accepted only if its file exists when it is added, and a rejected path is dropped without an
 * error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SMTP
{
    public class MailAttachments
    {
        // 附件的最大数目
        private const int MaxAttachmentNum = 10;

        /// <summary>
        /// Stores path strings only; file contents are not read here.
        /// </summary>
        private IList _Attachments;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MailAttachments()
        {
            _Attachments = new ArrayList();
        }

        /// <summary>
        /// 索引获得指定的附件
        /// </summary>
        public string this[int index]
        {
            get
            {
                // An out-of-range index throws from the underlying ArrayList.
                return (string)this._Attachments[index];
            }
        }

        /// <summary>
        /// 添加多个附件	
        /// </summary>	
        /// <exception cref="ArgumentNullException">参数为null则引发此异常</exception>		
        public void Add(params string[] filePath)
        {
            // 如果参数为null则引发异常
            if (filePath == null)
                throw new ArgumentNullException("非法的附件");

            // Each path goes through the single-path Add, so the existence check and the ten-item
            // cap apply to every element, and any paths after the tenth are dropped.
            for (int i = 0; i < filePath.Length; i++)
                Add(filePath[i]);
        }

        /// <summary>
        /// 添加一个附件	
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public void Add(string filePath)
        {
            // 如果当前文件存在并且附件的文件的总数小于10则添加到列表中
            if (File.Exists(filePath) && _Attachments.Count < MaxAttachmentNum)
            {
                // Duplicate paths are not filtered, so one file can be stored twice and count
                // twice toward the cap.
                this._Attachments.Add(filePath);
            }
        }

        /// <summary>
        /// 清除所有附件
        /// </summary>
        public void Clear()
        {
            this._Attachments.Clear();
        }

        /// <summary>
        /// 计算当前附件的个数
        /// </summary>
        public int Count
        {
            get
            {
                return this._Attachments.Count;
            }
        }
    }
}
