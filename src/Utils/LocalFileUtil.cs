/*
 * Reads and writes line-based text files in a JsonData folder under Application.dataPath.
 * CreateNewData replaces a file's content, AppendData adds a line and creates the file if needed,
 * and LoadData returns every line in order. The folder itself is never created here, so it must
 * already exist for the writes to work.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace Lantatix.Utils
{
    /// <summary>
    /// 保存本地数据类
    /// </summary>
    public class LocalFileUtil
    {
        public LocalFileUtil()
        {
        }

        public static void CreateNewData(string name, string info)
        {
            StreamWriter sw;
            // CreateText truncates an existing file, so the earlier content is lost and only info
            // plus a line break remains.
            FileInfo file = new FileInfo(Application.dataPath + "/JsonData/" + name);
            sw = file.CreateText();
            sw.WriteLine(info);
            sw.Close();
            sw.Dispose();
        }

        /// <summary>
        /// 向文件写入数据
        /// </summary>
        public static void AppendData(string name, string info)
        {
            StreamWriter sw;
            FileInfo file = new FileInfo(Application.dataPath + "/JsonData/" + name);
            if (!file.Exists)
            {
                //如果此文件不存在则创建
                sw = file.CreateText();
            }
            else
            {
                //如果此文件存在则打开
                sw = file.AppendText();
            }
            //以行的形式写入信息
            sw.WriteLine(info);
            //关闭流
            sw.Close();
            //销毁流
            sw.Dispose();
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public static ArrayList LoadData(string name)
        {
            StreamReader sr = null;
            try
            {
                sr = File.OpenText(Application.dataPath + "//JsonData//" + name);
            }
            catch (Exception)
            {
                // Any failure to open, including a missing file, returns null, whereas an existing
                // empty file returns an empty list, so callers can tell the two apart.
                return null;
            }
            string line;
            ArrayList arrlist = new ArrayList();
            while ((line = sr.ReadLine()) != null)
            {
                arrlist.Add(line);
            }
            //关闭流
            sr.Close();
            //销毁流
            sr.Dispose();
            return arrlist;
        }

    }
}
