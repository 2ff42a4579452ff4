/*
 * Static helpers for a Unity game: table lookups for sine and cosine, recursive layer changes and
 * child searches over the Transform tree, reflection and BinaryFormatter copies of objects, number
 * and time formatting, flattening of jagged int arrays into a List<int> and back, screen and
 * camera captures saved as JPEG, and distances in the XZ plane. Apart from the two lookup tables
 * and the BindingFlags used by DeepClone, none of the shown methods reads class state. The list
 * formats must match: arr2List pairs with list2Arr and arr3ToList with listToArr3, each reading
 * counts in the order the other wrote them.
 */
namespace Eel
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Reflection;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using UnityEngine;

    public class GameUtils
    {
        private static LayerMask mask = (LayerMask)(1 << 30);

        /// <summary>
        /// 计算sin值
        /// </summary>
        /// <param name="angle">角度</param>
        /// <returns>sin值</returns>
        public static float sin(int angle)
        {
            // Looks the value up by index, with no wrapping or interpolation. The angle must
            // already be an index inside the table, so a negative or too large angle throws
            // IndexOutOfRangeException. Values are rounded to two decimals, e.g. sin(30) returns
            // 0.50.
            return _sinValue[angle];
        }

        /// <summary>
        /// 计算cos值
        /// </summary>
        /// <param name="angle">角度</param>
        /// <returns>cos值</returns>
        public static float cos(int angle)
        {
            // Same lookup as sin, on its own table, with the same index range rule and two-decimal
            // rounding.
            return _cosValue[angle];
        }

        /// <summary>
        /// Lookup table read by sin, one entry per integer angle index, each value rounded to two
        /// decimals.
        /// </summary>
        static float[] _sinValue = { 0, 0.02f, 0.03f, 0.05f, 0.07f, 0.09f, 0.10f, 0.12f, 0.14f, 0.16f, 0.17f, 0.19f, 0.21f, 0.22f, 0.24f, 0.26f, 0.28f, 0.29f, 0.31f, 0.33f, 0.34f, 0.36f, 0.37f, 0.39f, 0.41f, 0.42f, 0.44f, 0.45f, 0.47f, 0.48f, 0.50f, 0.52f, 0.53f, 0.54f, 0.56f, 0.57f, 0.59f, 0.60f, 0.62f, 0.63f, 0.64f, 0.66f, 0.67f, 0.68f, 0.69f, 0.71f, 0.72f, 0.73f, 0.74f, 0.75f, 0.77f, 0.78f, 0.79f, 0.80f, 0.81f, 0.82f, 0.83f, 0.84f, 0.85f, 0.86f, 0.87f, 0.87f, 0.88f, 0.89f, 0.90f, 0.91f, 0.91f, 0.92f, 0.93f, 0.93f, 0.94f, 0.95f, 0.95f, 0.96f, 0.96f, 0.97f, 0.97f, 0.97f, 0.98f, 0.98f, 0.98f, 0.99f, 0.99f, 0.99f, 0.99f, 1.00f, 1.00f, 1.00f, 1.00f, 1.00f, 1.00f, 1.00f, 1.00f, 1.00f, 1.00f, 1.00f, 0.99f, 0.99f, 0.99f, 0.99f, 0.98f, 0.98f, 0.98f, 0.97f, 0.97f, 0.97f, 0.96f, 0.96f, 0.95f, 0.95f, 0.94f, 0.93f, 0.93f, 0.92f, 0.91f, 0.91f, 0.90f, 0.89f, 0.88f, 0.87f, 0.87f, 0.86f, 0.85f, 0.84f, 0.83f, 0.82f, 0.81f, 0.80f, 0.79f, 0.78f, 0.77f, 0.75f, 0.74f, 0.73f, 0.72f, 0.71f, 0.69f, 0.68f, 0.67f, 0.66f, 0.64f, 0.63f, 0.62f, 0.60f, 0.59f, 0.57f, 0.56f, 0.54f, 0.53f, 0.52f, 0.50f, 0.48f, 0.47f, 0.45f, 0.44f, 0.42f, 0.41f, 0.39f, 0.37f, 0.36f, 0.34f, 0.33f, 0.31f, 0.29f, 0.28f, 0.26f, 0.24f, 0.22f, 0.21f, 0.19f, 0.17f, 0.16f, 0.14f, 0.12f, 0.10f, 0.09f, 0.07f, 0.05f, 0.03f, 0.02f, 0.00f, -0.02f, -0.03f, -0.05f, -0.07f, -0.09f, -0.10f, -0.12f, -0.14f, -0.16f, -0.17f, -0.19f, -0.21f, -0.22f, -0.24f, -0.26f, -0.28f, -0.29f, -0.31f, -0.33f, -0.34f, -0.36f, -0.37f, -0.39f, -0.41f, -0.42f, -0.44f, -0.45f, -0.47f, -0.48f, -0.50f, -0.52f, -0.53f, -0.54f, -0.56f, -0.57f, -0.59f, -0.60f, -0.62f, -0.63f, -0.64f, -0.66f, -0.67f, -0.68f, -0.69f, -0.71f, -0.72f, -0.73f, -0.74f, -0.75f, -0.77f, -0.78f, -0.79f, -0.80f, -0.81f, -0.82f, -0.83f, -0.84f, -0.85f, -0.86f, -0.87f, -0.87f, -0.88f, -0.89f, -0.90f, -0.91f, -0.91f, -0.92f, -0.93f, -0.93f, -0.94f, -0.95f, -0.95f, -0.96f, -0.96f, -0.97f, -0.97f, -0.97f, -0.98f, -0.98f, -0.98f, -0.99f, -0.99f, -0.99f, -0.99f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -0.99f, -0.99f, -0.99f, -0.99f, -0.98f, -0.98f, -0.98f, -0.97f, -0.97f, -0.97f, -0.96f, -0.96f, -0.95f, -0.95f, -0.94f, -0.93f, -0.93f, -0.92f, -0.91f, -0.91f, -0.90f, -0.89f, -0.88f, -0.87f, -0.87f, -0.86f, -0.85f, -0.84f, -0.83f, -0.82f, -0.81f, -0.80f, -0.79f, -0.78f, -0.77f, -0.75f, -0.74f, -0.73f, -0.72f, -0.71f, -0.69f, -0.68f, -0.67f, -0.66f, -0.64f, -0.63f, -0.62f, -0.60f, -0.59f, -0.57f, -0.56f, -0.54f, -0.53f, -0.52f, -0.50f, -0.48f, -0.47f, -0.45f, -0.44f, -0.42f, -0.41f, -0.39f, -0.37f, -0.36f, -0.34f, -0.33f, -0.31f, -0.29f, -0.28f, -0.26f, -0.24f, -0.22f, -0.21f, -0.19f, -0.17f, -0.16f, -0.14f, -0.12f, -0.10f, -0.09f, -0.07f, -0.05f, -0.03f, -0.02f };
        /// <summary>
        /// Lookup table read by cos, indexed by the same int angle as _sinValue.
        /// </summary>
        static float[] _cosValue = { 1, 1, 1, 1, 1, 1, 0.99f, 0.99f, 0.99f, 0.99f, 0.98f, 0.98f, 0.98f, 0.97f, 0.97f, 0.97f, 0.96f, 0.96f, 0.95f, 0.95f, 0.94f, 0.93f, 0.93f, 0.92f, 0.91f, 0.91f, 0.90f, 0.89f, 0.88f, 0.87f, 0.87f, 0.86f, 0.85f, 0.84f, 0.83f, 0.82f, 0.81f, 0.80f, 0.79f, 0.78f, 0.77f, 0.75f, 0.74f, 0.73f, 0.72f, 0.71f, 0.69f, 0.68f, 0.67f, 0.66f, 0.64f, 0.63f, 0.62f, 0.60f, 0.59f, 0.57f, 0.56f, 0.54f, 0.53f, 0.52f, 0.50f, 0.48f, 0.47f, 0.45f, 0.44f, 0.42f, 0.41f, 0.39f, 0.37f, 0.36f, 0.34f, 0.33f, 0.31f, 0.29f, 0.28f, 0.26f, 0.24f, 0.22f, 0.21f, 0.19f, 0.17f, 0.16f, 0.14f, 0.12f, 0.10f, 0.09f, 0.07f, 0.05f, 0.03f, 0.02f, 0.00f, -0.02f, -0.03f, -0.05f, -0.07f, -0.09f, -0.10f, -0.12f, -0.14f, -0.16f, -0.17f, -0.19f, -0.21f, -0.22f, -0.24f, -0.26f, -0.28f, -0.29f, -0.31f, -0.33f, -0.34f, -0.36f, -0.37f, -0.39f, -0.41f, -0.42f, -0.44f, -0.45f, -0.47f, -0.48f, -0.50f, -0.52f, -0.53f, -0.54f, -0.56f, -0.57f, -0.59f, -0.60f, -0.62f, -0.63f, -0.64f, -0.66f, -0.67f, -0.68f, -0.69f, -0.71f, -0.72f, -0.73f, -0.74f, -0.75f, -0.77f, -0.78f, -0.79f, -0.80f, -0.81f, -0.82f, -0.83f, -0.84f, -0.85f, -0.86f, -0.87f, -0.87f, -0.88f, -0.89f, -0.90f, -0.91f, -0.91f, -0.92f, -0.93f, -0.93f, -0.94f, -0.95f, -0.95f, -0.96f, -0.96f, -0.97f, -0.97f, -0.97f, -0.98f, -0.98f, -0.98f, -0.99f, -0.99f, -0.99f, -0.99f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -1.00f, -0.99f, -0.99f, -0.99f, -0.99f, -0.98f, -0.98f, -0.98f, -0.97f, -0.97f, -0.97f, -0.96f, -0.96f, -0.95f, -0.95f, -0.94f, -0.93f, -0.93f, -0.92f, -0.91f, -0.91f, -0.90f, -0.89f, -0.88f, -0.87f, -0.87f, -0.86f, -0.85f, -0.84f, -0.83f, -0.82f, -0.81f, -0.80f, -0.79f, -0.78f, -0.77f, -0.75f, -0.74f, -0.73f, -0.72f, -0.71f, -0.69f, -0.68f, -0.67f, -0.66f, -0.64f, -0.63f, -0.62f, -0.60f, -0.59f, -0.57f, -0.56f, -0.54f, -0.53f, -0.52f, -0.50f, -0.48f, -0.47f, -0.45f, -0.44f, -0.42f, -0.41f, -0.39f, -0.37f, -0.36f, -0.34f, -0.33f, -0.31f, -0.29f, -0.28f, -0.26f, -0.24f, -0.22f, -0.21f, -0.19f, -0.17f, -0.16f, -0.14f, -0.12f, -0.10f, -0.09f, -0.07f, -0.05f, -0.03f, -0.02f, 0.00f, 0.02f, 0.03f, 0.05f, 0.07f, 0.09f, 0.10f, 0.12f, 0.14f, 0.16f, 0.17f, 0.19f, 0.21f, 0.22f, 0.24f, 0.26f, 0.28f, 0.29f, 0.31f, 0.33f, 0.34f, 0.36f, 0.37f, 0.39f, 0.41f, 0.42f, 0.44f, 0.45f, 0.47f, 0.48f, 0.50f, 0.52f, 0.53f, 0.54f, 0.56f, 0.57f, 0.59f, 0.60f, 0.62f, 0.63f, 0.64f, 0.66f, 0.67f, 0.68f, 0.69f, 0.71f, 0.72f, 0.73f, 0.74f, 0.75f, 0.77f, 0.78f, 0.79f, 0.80f, 0.81f, 0.82f, 0.83f, 0.84f, 0.85f, 0.86f, 0.87f, 0.87f, 0.88f, 0.89f, 0.90f, 0.91f, 0.91f, 0.92f, 0.93f, 0.93f, 0.94f, 0.95f, 0.95f, 0.96f, 0.96f, 0.97f, 0.97f, 0.97f, 0.98f, 0.98f, 0.98f, 0.99f, 0.99f, 0.99f, 0.99f, 1.00f, 1.00f, 1.00f, 1.00f, 1.00f };

        /// <summary>
        /// DeepClone looks up each target member with these flags, so it finds the member whether
        /// it is public or not, instance or static.
        /// </summary>
        private static BindingFlags bind = (BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

        public static void changeGOLayer(GameObject o, int layer)
        {
            // Stops at the first object that is already on the layer, so that object's children
            // are left as they are even if they are on other layers. Otherwise it sets the layer
            // and recurses into every child, which reaches the whole subtree.
            if (o.layer == layer) return;

            o.layer = layer;
            Transform tf = o.transform;
            for (int i = tf.childCount - 1; i >= 0; --i)
            {
                changeGOLayer(tf.GetChild(i).gameObject, layer);
            }
        }


        #region GameObject和属性的深copy
        /// <summary>
        /// C#对象的copy
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T DeepClone<T>(T obj) where T : new()
        {
            // A null source yields a fresh default T rather than null.
            if (obj == null)
            {
                return new T();
            }

            T newObj = new T();
            // The copy is a T, so only T's members are copied, also from an obj of a derived type.
            Type type = newObj.GetType();

            //属性
            PropertyInfo[] proinfoArr = type.GetProperties();
            // Public properties, instance and static, are copied by plain assignment, so a
            // reference-type property ends up pointing at the same object in both obj and the
            // copy. Read-only properties are skipped by the CanWrite check.
            foreach (PropertyInfo proinfo in proinfoArr)
            {
                PropertyInfo targetProinfo = newObj.GetType().GetProperty(proinfo.Name, bind);
                if (targetProinfo.CanWrite)
                {
                    targetProinfo.SetValue(newObj, proinfo.GetValue(obj, null), null);
                }
            }
            
            //变量名
            FieldInfo[] fieldinfoArr = type.GetFields();
            // Public fields are assigned the same way, after the properties. If a property setter
            // also changed a field, the field copy here overwrites that change.
            foreach (FieldInfo fieldinfo in fieldinfoArr)
            {
                newObj.GetType().GetField(fieldinfo.Name, bind).SetValue(newObj, fieldinfo.GetValue(obj));
            }
            return newObj;
        }

        /// <summary>
        ///序列化和反序列化拷贝 ，把对象序列化成二进制,再反序列化到目标  
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static System.Object DeepCloneIO(System.Object source)
        {
            // Null in, null out. Otherwise the object graph is written to a memory stream and read
            // back, which gives new copies of everything reachable from source. Every type in that
            // graph must be serializable for BinaryFormatter.
            if (source == null) return null;

            System.Object target = null;

            using (MemoryStream MStream = new MemoryStream())
            {
                try
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    //把对象序列化到内存流  
                    binaryFormatter.Serialize(MStream, source);
                    //从内存流中把刚刚序列化的对象反序列化出来给目标  
                    MStream.Position = 0;
                    // The Position reset before this read matters: after Serialize the stream sits
                    // at its end, and Deserialize would find nothing to read.
                    target = binaryFormatter.Deserialize(MStream);
                }
                catch (Exception e)
                {
                    // Any failure, such as a type that cannot be serialized, is only logged. The
                    // method then returns null, the same as for a null source.
                    Debug.LogError(e);
                }
            }
            return target;
        }
        #endregion

        /// <summary>
        /// 格式化数字 "1,000"
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static string NumToString(int num)
        {
            // Zero and every negative number come out as "0", so no minus sign is ever produced.
            if (num <= 0)
            {
                return "0";
            }

            StringBuilder sb = new StringBuilder();
            Stack<int> stack = new Stack<int>();
            // Splits the number into groups of three digits from the low end, and the stack hands
            // them back high group first. Example 1005007: it pushes 7, 5 and 1, then prints 1,
            // then ",005" and ",007", giving "1,005,007".
            while (num != 0)
            {
                int n = num % 1000;
                stack.Push(n);
                num = num / 1000;
            }
            // The leading group is written without padding. Only the later groups are padded to
            // three digits by D3.
            sb.Append(stack.Pop());
            while (stack.Count > 0)
            {
                sb.Append(',');
                sb.AppendFormat("{0:D3}", stack.Pop());
            }
            return sb.ToString();
        }

        /// <summary>
        /// 判断是否为某个位置的值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool isBit(int value, int index)
        {
            // index is 1-based: index 1 tests the lowest bit. Example value 6 (binary 110): index
            // 1 gives false, while index 2 and index 3 give true.
            return ((value >> (index - 1)) & 1) == 1;
        }

        #region 二维数组相关
        public static List<int> arr2List(int[][] value)
        {
            // Writes the row count, then for each row its length followed by its items, so
            // {{1,2},{3}} becomes [2, 2,1,2, 1,3]. A null or empty array gives null rather than an
            // empty list, and a null row throws.
            List<int> list = null;

            if (value != null && value.Length != 0)
            {
                list = new List<int>();

                list.Add(value.Length);
                for (int i = 0; i < value.Length; ++i)
                {
                    list.Add(value[i].Length);
                    for (int j = 0; j < value[i].Length; ++j)
                    {
                        list.Add(value[i][j]);
                    }
                }
            }
            return list;
        }
        public static int[][] list2Arr(ref List<int> value)
        {
            int[][] arr = null;

            if (value != null && value.Count > 0)
            {
                // Reads the layout that arr2List writes. The first entry is the row count, then
                // each row is a length followed by that many items. Trace [2, 2,1,2, 1,3]: this
                // makes two rows; i=1 reads length 2 and items 1,2; i=4 reads length 1 and item 3;
                // i=6 ends the loop.
                arr = new int[value[0]][];

                int index = 0;
                // The loop runs to the end of the list rather than for value[0] rows. The list
                // must therefore hold exactly that layout, because extra entries run past the
                // array and throw.
                for (int i = 1; i < value.Count; )
                {
                    int countj = value[i];
                    int[] vj = new int[countj];
                    arr[index] = vj;

                    ++i;
                    for (int j = 0; j < countj; ++j)
                    {
                        vj[j] = value[i];
                        ++i;
                    }

                    ++index;
                }
            }

            // Clears the caller's variable through ref, also when nothing was read. The list
            // object itself is not emptied.
            value = null;

            return arr;
        }
        //还原那部分的
        private static List<int> arr2List(int[][] value, List<int> list)
        {
            // Uses the same layout as the public arr2List, but appends to a list that the caller
            // passes in and that must not be null. arr3ToList uses it to write each 2D entry in
            // turn.
            if (value != null && value.Length != 0)
            {
                list.Add(value.Length);
                for (int i = 0; i < value.Length; ++i)
                {
                    list.Add(value[i].Length);
                    for (int j = 0; j < value[i].Length; ++j)
                    {
                        list.Add(value[i][j]);
                    }
                }
            }
            else
            {
                // An empty or null entry is written as a count of 0, so listToArr3 keeps its place.
                list.Add(0);
            }
            return list;
        }
        #endregion

        #region 三维数组相关
        public static List<int> arr3ToList(int[][][] arr)
        {
            List<int> list = null;

            // Layout: the outer count, then each entry in the arr2List layout, so {{{5}}, null}
            // becomes [2, 1,1,5, 0]. A null or empty outer array gives null.
            if (arr != null && arr.Length != 0)
            {
                list = new List<int>();

                // 长度
                list.Add(arr.Length);
                for (int i = 0; i < arr.Length; ++i)
                {
                    arr2List(arr[i], list);
                }
            }
            return list;
        }

        public static int[][][] listToArr3(List<int> list)
        {
            int[][][] arr = null;

            // There is no null or empty check. The list must be in arr3ToList's layout, so a null
            // returned by arr3ToList cannot be passed back here.
            arr = new int[list[0]][][];
            // index is a single cursor moving through the whole list, and each count it reads
            // sizes the next array level. Trace [2, 1,1,5, 0]: two entries; the first gets one row
            // of length 1 holding 5, and index reaches 4; the second reads 0 and becomes an empty
            // array. A null entry written by arr3ToList therefore comes back as an empty array,
            // not null.
            int index = 1;
            for (int i = 0; i < arr.Length; ++i)
            {
                arr[i] = new int[list[index]][];
                ++index;
                for (int j = 0; j < arr[i].Length; ++j)
                {
                    arr[i][j] = new int[list[index]];
                    ++index;
                    for (int k = 0; k < arr[i][j].Length; ++k)
                    {
                        arr[i][j][k] = list[index];
                        ++index;
                    }
                }
            }
            return arr;
        }
        #endregion

        /// <summary>
        /// 找到子节点
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Transform findChild(Transform trans, string name)
        {
            // Depth-first search that checks a child's name and then that child's whole subtree
            // before moving on to the next sibling. A deep match under an earlier child therefore
            // wins over a later direct child with the same name. trans itself is not tested, and
            // null means no match.
            int len = trans.childCount;
            Transform tran;
            for (int i = 0; i < len; i++)
            {
                tran = trans.GetChild(i);
                if (tran.name == name)
                {
                    return tran;
                }

                if (tran.childCount > 0)
                {
                    tran = findChild(tran, name);
                    if (tran != null)
                    {
                        return tran;
                    }
                }
            }
            return null;
        }
        public static void CaptureScreenshot(Rect rect, string filePath)
        {
            // The texture matches the rect's size. ReadPixels copies the rect from the render
            // target active at that moment into the texture's lower-left corner, and Apply uploads
            // the pixels before encoding.
            Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            tex.ReadPixels(rect, 0, 0);
            tex.Apply();
            byte[] byts = tex.EncodeToJPG();
            // The texture is destroyed once its bytes are encoded. The file is written as JPEG
            // whatever extension filePath has.
            GameObject.Destroy(tex);

            File.WriteAllBytes(filePath, byts);
        }
        /// <summary>
        /// Fills a texture owned by the caller instead. The texture must be at least the rect's
        /// size, and it is not destroyed here.
        /// </summary>
        public static void CaptureScreenshot(Rect rect, Texture2D tex)
        {
            tex.ReadPixels(rect, 0, 0);
            tex.Apply();
        }
        /// <summary>
        /// Camera截图
        /// </summary>
        /// <param name="camera"></param>
        /// <param name="size"></param>
        /// <param name="rect"></param>
        /// <param name="filePath"></param>
        public static void CaptureCamera(Camera camera, Vector2 size, Rect rect, string filePath)
        {
            // Renders the camera once into a temporary texture of the given size (depth 0, so no
            // depth buffer) and makes it the active target, so that ReadPixels reads from it. rect
            // is in that texture's pixels and should lie inside size.
            RenderTexture renderTexture = new RenderTexture((int)size.x, (int)size.y, 0);
            camera.targetTexture = renderTexture;
            camera.Render();
            RenderTexture.active = renderTexture;
            Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            tex.ReadPixels(rect, 0, 0);
            tex.Apply();
            // Both targets are reset before the texture is destroyed. The camera then draws to its
            // usual target again, and later ReadPixels calls do not read a destroyed texture.
            camera.targetTexture = null;
            RenderTexture.active = null;
            GameObject.Destroy(renderTexture);
            byte[] byts = tex.EncodeToJPG();
            GameObject.Destroy(tex);

            File.WriteAllBytes(filePath, byts);
        }
        /// <summary>
        /// XZ平面两点坐标距离的平方
        /// </summary>
        public static float SqrMagnitudeInXZ(Vector3 pos1, Vector3 pos2)
        {
            // Ignores y. Example (0,5,0) and (3,9,4): 3*3 + 4*4 = 25. The squared form avoids a
            // square root when distances are only compared.
            float xx = pos1.x - pos2.x;
            float zz = pos1.z - pos2.z;
            return xx * xx + zz * zz;
        }
        /// <summary>
        /// XZ平面两点坐标距离
        /// </summary>
        public static float MagnitudeInXZ(Vector3 pos1, Vector3 pos2)
        {
            // The same example gives 5.
            return Mathf.Sqrt(SqrMagnitudeInXZ(pos1, pos2));
        }

        public static string[] SecondToTime(int second)
        {
            string[] s = { "", "", "" };

            // Returns hours, minutes and seconds as strings of at least two digits, so 3725 gives
            // "01", "02", "05". Hours are not wrapped at 24, so 360000 gives "100". The later
            // lines parse the earlier strings back to subtract the whole hours and minutes.
            s[0] = string.Format("{0:D2}", second / 3600);
            s[1] = string.Format("{0:D2}", (second - int.Parse(s[0]) * 3600) / 60);
            s[2] = string.Format("{0:D2}", second - int.Parse(s[0]) * 3600 - int.Parse(s[1]) * 60);

            return s;
        }
    }
}
