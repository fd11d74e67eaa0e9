/*
 * Gives one SectionToPackageBLL for each pair of stream key and PID, created on first request
 * through the indexer and reused after that, so packets for the same pair share one continuity
 * counter sequence. Instance holds a shared object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace DTVProcess
{
    public class PackageGenerators
    {
        #region 单例

        public PackageGenerators()
        {

        }
        public static PackageGenerators Instance
        {
            get
            {
                return _Instance;
            }
        }
        private static PackageGenerators _Instance = new PackageGenerators();

        #endregion


        private Dictionary<Int64, Dictionary<UInt16, SectionToPackageBLL>> generatorsTable =
            new Dictionary<Int64, Dictionary<UInt16, SectionToPackageBLL>>();




        private static object lockObject = new object();

        /// <summary>
        /// 获取指定流 和 指定PID索引的section-package 转换器
        /// </summary>
        /// <param name="tsKey"></param>
        /// <param name="PID"></param>
        /// <returns></returns>
        public SectionToPackageBLL this[Int64 tsKey, UInt16 PID]
        {
            get
            {
                // One static lock guards both levels of the table, so two threads asking for the
                // same new pair get the same converter.
                lock (lockObject)
                {

                    if (!this.generatorsTable.Keys.Contains(tsKey))
                    {
                        this.generatorsTable.Add(tsKey, new Dictionary<ushort, SectionToPackageBLL>());
                    }

                    if (!this.generatorsTable[tsKey].Keys.Contains(PID))
                    {
                        this.generatorsTable[tsKey].Add(PID, new SectionToPackageBLL());
                    }
                    return this.generatorsTable[tsKey][PID];
                }
            }
        }
    }
}
