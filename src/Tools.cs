/*
 * Content lookups over the bet-number cache, whose List keys can't be found by dictionary key
 * equality. Exists checks either the stored numbers or the stored game indexes; ExistKey checks
 * for a whole batch with the same numbers.
 */
using Class_tools;
using OpenForYouyi.StructY;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace _999_模拟盘口_GamePort
{
    public class Tools
    {
        /// <summary>
        /// 检查是否存在的东西
        /// </summary>
        /// <param name="cache"></param>
        /// <param name="value"></param>
        /// <param name="checkValue"></param>
        /// <returns></returns>
        public static bool Exists(Dictionary<List<string>, string> cache, string value, bool checkValue = false)
        {
            bool is_exist = false;
            foreach (var item in cache) {
                if (!checkValue && item.Key.Contains(value))
                {
                    is_exist= true;
                    break;
                }
                else if (checkValue && item.Value.Equals(value))
                {
                    is_exist= true;
                    break;
                }
            };
            return is_exist;
        }
        /// <summary>
        /// True when some key has the same count and every element of that key is in keys, so order
        /// doesn't matter: ["a","b"] matches ["b","a"].
        /// </summary>
        public static bool ExistKey(Dictionary<List<string>, string> cache, List<string> keys)
        {
            bool is_exist = false;
            //如果同样数量的
            foreach (var item in cache.Keys)
            {
                if (item.All(keys.Contains) && item.Count == keys.Count)
                {
                    is_exist = true;
                    break;
                }
            };
            return is_exist;
        }
    }
}
