/*
 * Turns a LitJson array into an ArrayList of T by serializing each element back to JSON text,
 * logging it and mapping it with JsonMapper.
 */
using System.Collections;
using Lantatix.Model;
using LitJson;

namespace Lantatix.Utils
{
    /// <summary>
    /// 解析Json格式数据
    /// </summary>
    public class JsonDataUtil
    {
        public JsonDataUtil()
        {
        }

        /// <summary>
        /// 解析Json串
        /// </summary>
        public static ArrayList getArrayListData<T>(JsonData jsonData)
        {
            ArrayList dataList = new ArrayList();
            // Input that is not an array, such as an object or scalar, yields an empty list
            // instead of an error.
            if (jsonData.IsArray)
            {
                for (int i = 0; i < jsonData.Count; i++)
                {
                    string jsonString = jsonData[i].ToJson();
                    Debuger.Log(jsonString);
                    dataList.Add(JsonMapper.ToObject<T>(jsonString));
                }
            }
            return dataList;
        }

    }

}
