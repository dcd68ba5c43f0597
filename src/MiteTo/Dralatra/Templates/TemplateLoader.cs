/*
 * Loads a queued list of table assets from the Tables resource folder and runs a completion
 * callback once every one has been initialised. Table names are queued with AddData, then
 * StartLoadResourceScriptObjects stores the callback and starts a coroutine. For each loaded
 * table, the coroutine caches it, registers it by runtime type in TemplateManager's shared
 * dictionary and calls its Init. After each success OnStringFileLoaded checks whether all status
 * slots are set.
 */
using System;
using ZalteRen.DralatraFramework.Core;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalteRen.Utility;
using ZalteRen.DralatraFramework.Resource;

namespace MiteTo.Dralatra.Templates
{
    public class TemplateLoader : MonoBehaviour
    {
        private Action completeCallback;
        /// <summary>
        /// A running total shared by every loader, because the field is static. Only CCount adds to
        /// it.
        /// </summary>
        public static long totalCount = 0;
        public List<string> tableNeedtoLoad = new List<string>();

		

       

        /// <summary>
        /// 统计一个我们使用某个数据表格占用的数据总量，纯粹是为了减小内存的使用
        /// </summary>
        /// <param name="name"></param>
        /// <param name="count"></param>
        public static void CCount(string name, long count)
        {
            totalCount += count;
            LogSystem.LogFormat("total count is {0}, {1} count is {2}", totalCount, name, count);
        }

        public void AddData(string tableName)
        {
            tableNeedtoLoad.Add(tableName);
        }

        /// <summary>
        /// 加载所有xml存储为脚本对象
        /// </summary>
        public void StartLoadResourceScriptObjects(Action completeCallback)
        {
            this.completeCallback = completeCallback;
            StartCoroutine(LoadResourceScriptObjects());
        }

        /// <summary>
        /// With an empty queue the loop never runs, so the completion callback is not invoked.
        /// </summary>
        public IEnumerator LoadResourceScriptObjects()
        {
            bool[] loadStatus = new bool[tableNeedtoLoad.Count];
            int index = 0;
            for (var i = 0; i < tableNeedtoLoad.Count; i++)
            {
                var strPath = ResourceDefine.TablePath + tableNeedtoLoad[i];
                // LoadRes resolves through Resources.Load before it returns, so this lambda runs
                // inside the loop iteration. When the load returns null, the lambda is skipped
                // entirely.
                ResourceManager.LoadRes(strPath, (args) =>
                {

                    try
                    {
                        TemplateData tables = (TemplateData)args[0];
                        var name = tables.name;
                        //使用缓存空间来放置xml 消耗内存，但是速度比较快
                        CacheObjects.PushForeverCache(name, tables);
                        Type type = tables.GetType();
                        // Only the first table of a given type is registered, but every loaded
                        // table is still initialised below.
                        if (!TemplateManager.TemplateDataDic.ContainsKey(type))
                        {
                            TemplateManager.TemplateDataDic.Add(type, tables);
                        }
                        tables.Init();

                        // The index advances only on success, so slots fill in the order of
                        // successful loads rather than by i. A failed or throwing table leaves a
                        // slot false, and the callback does not fire.
                        loadStatus[index] = true;
                        OnStringFileLoaded(index++, loadStatus);
                    }
                    catch (Exception ex)
                    {
                        LogSystem.LogErrorFormat("Init template error! path:{0}, exception is : \n {1} ", strPath, ex.ToString());
                    }
                });

                // This yields a frame at i = 0, 10, 20 and so on, which spreads a long list of
                // tables over several frames.
                if (i % 10 == 0)
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// 表格加载完成的回调判断
        /// </summary>
        private void OnStringFileLoaded(int iTotal, bool[] args)
        {
            // Counts the set slots. For example, with 3 tables the callback runs only when the
            // count reaches 3.
            int count = 0;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i])
                {
                    count++;
                }
            }

            if (count == args.Length)
            {
                if (completeCallback != null)
                {
                    completeCallback();
                }
            }
        }
    }
}
