using System;
using System.Collections.Generic;

//相关回调目标的存取管理
namespace UnityEngine
{
    public class CallBackManager : MonoBehaviour
    {
        //广告的返回事件
        public enum ADResult
        {
            点击,
            关闭,
            开始展示,
            展示结束,
            没有广告
        }
        //分享返回事件
        public enum ShareResult
        {
            成功,
            失败
        }
        //内购返回事件
        public enum PayResult
        {
            成功,
            失败,
            错误
        }
        //恢复购买返回事件
        public enum RestoreResult
        {
            成功,
            失败
        }
        //回调的存储容器
        private static Dictionary<string,CallBackInfo> CallBacks = new Dictionary<string,CallBackInfo>();
        //Keys given so far, so that no two keys are the same
        private static int SetCount = 0;
        
        //设置某个对象的回调目标， cbi可以为null
        public static string Set(CallBackInfo cbi)
        {
            // The key is Unix seconds plus the number of keys given before; 1000 seconds after 2
            // keys gives "1000-2". A null cbi still gets a key but stores nothing.
            string key = DT2UT (DateTime.Now) + "-" + SetCount++;
            if (cbi != null)
            {
                CallBacks [key] = cbi;
            }
            return key;
        }
        //获取某个对象的回调目标，如果没有则新创建一个
        public static CallBackInfo Get(string key,bool clear=true)        
        {
            CallBackInfo info = null;
            // With clear false the entry stays stored. An unknown key yields a new empty
            // CallBackInfo, never null.
            if (CallBacks.TryGetValue(key, out info) && clear)
            {
                CallBacks.Remove(key);
            }
            if (info == null)
            {
                info = new CallBackInfo();
            }
            return info;
        }

        //清除对某个对象的回调
        public static void Clear(string key)
        {
            if (CallBacks.ContainsKey(key))
            {
                CallBacks.Remove(key);
            }
        }

        //DateTime转UT时间戳(Unix时间戳)
        private static int DT2UT(DateTime dateTime)
        {
            // The epoch takes the input's Kind, so local times count from local midnight.
            // Convert.ToInt32 throws once the seconds exceed the int range.
            DateTime d1 = new DateTime(1970, 1, 1, 0, 0, 0, dateTime.Kind);
            return Convert.ToInt32((dateTime - d1).TotalSeconds);
        }


    }


}
