/*
 * Loads and saves one TSCreatorConfig in LCNListData.xml, which sits in the application's base
 * directory under an element named Root. GetDataFromXML maps each child of Root to a
 * TSCreatorConfig, with its file list and LCN entries, and returns the only one, or null when Root
 * is empty. WriteDataToXML replaces all of Root's content with a single TSCreatorConfig element
 * built from the given object, and RemoveFromXML empties Root. All three methods load the existing
 * file first and save back to the same path, so the file and its Root element must already exist.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DTVProcess;

namespace Creator
{
    public class ProcessXML
    {
        /// <summary>
        /// The path is resolved once from the application's base directory, so it does not depend
        /// on the current working directory.
        /// </summary>
        private static readonly string LCNListDatapath = AppDomain.CurrentDomain.BaseDirectory +
                                                         "LCNListData.xml";

        /// <summary>
        /// Every element named below must be present, because Element returns null for a missing
        /// one and reading Value on it then throws. The query is deferred, so parse errors and
        /// missing-element errors show up at the ToList call, not where the query is built.
        /// </summary>
        public static TSCreatorConfig GetDataFromXML()
        {
            var document = XDocument.Load(LCNListDatapath);
            var root = document.Element("Root");

            // Each child of Root is read, whatever its name.
            var TSCreatorConfigs = from eTSConfig in root.Elements()
                
                select new TSCreatorConfig()
                {
                    // Each child of FileNames, under any name, must hold a FileName element.
                    FileNames =
                        (from efile in eTSConfig.Elements("FileNames").Elements()
                         select new MyFile()
                                    {
                                        FileName = efile.Element("FileName").Value
                                    }).ToList(),

                   
                    AudioPath = eTSConfig.Element("AudioPath").Value,
                    SavingDir = eTSConfig.Element("SavingDir").Value,
                    PictureDuration = Convert.ToInt32(eTSConfig.Element("PictureDuration").Value),
                    ServiceID = Convert.ToInt32(eTSConfig.Element("ServiceID").Value),
                    ServiceName = eTSConfig.Element("ServiceName").Value,
                    ServiceProvider = eTSConfig.Element("ServiceProvider").Value,
                    PmtPID = Convert.ToInt32(eTSConfig.Element("PmtPID").Value),
                    TSID = Convert.ToInt32(eTSConfig.Element("TSID").Value),
                    OriginalNetworkID = Convert.ToInt32(eTSConfig.Element("OriginalNetworkID").Value),
                    NITVersionNumber = Convert.ToInt32(eTSConfig.Element("NITVersionNumber").Value),

                    LCNs =
                        (from eLCN in eTSConfig.Elements("LCNs").Elements()
                         select new LCN()
                         {
                             // LCN fields are looked up by name, so the order in which
                             // WriteDataToXML writes them does not matter.
                             ServiceID = Convert.ToInt32(eLCN.Element("ServiceID").Value),
                             IsVisible = Convert.ToBoolean(eLCN.Element("IsVisible").Value),
                             logical_channel_number = Convert.ToInt32(eLCN.Element("logical_channel_number").Value),
                             LCN10 = Convert.ToBoolean(eLCN.Element("LCN10").Value)
                         }).ToList(),

                    PrivateData = Convert.ToUInt32(eTSConfig.Element("PrivateData").Value),
                    NITSendingInterval = Convert.ToInt32(eTSConfig.Element("NITSendingInterval").Value),
                    OutputSize = eTSConfig.Element("OutputSize").Value,
                    OutputQuality = Convert.ToInt32(eTSConfig.Element("OutputQuality").Value),
                    Rate = Convert.ToDecimal(eTSConfig.Element("Rate").Value, CultureInfo.InvariantCulture),
                    H264 = Convert.ToBoolean(eTSConfig.Element("H264").Value),
                    FilterNullPKT = Convert.ToBoolean(eTSConfig.Element("FilterNullPKT").Value),
                    FileSeparatedSize = Convert.ToDecimal(eTSConfig.Element("FileSeparatedSize").Value, CultureInfo.InvariantCulture),
                    RememberSetting = Convert.ToBoolean(eTSConfig.Element("RememberSetting").Value)
                };

            // With no config element the result is null, as after RemoveFromXML; two or more
            // elements make SingleOrDefault throw InvalidOperationException.
            TSCreatorConfig tsConfig = TSCreatorConfigs.ToList().SingleOrDefault();
            return tsConfig;
        }

        /// <summary>
        /// FileNames and LCNs must not be null, since both are enumerated below.
        /// </summary>
        public static void WriteDataToXML(TSCreatorConfig tsConfig)
        {
            var document = XDocument.Load(LCNListDatapath);
            var root = document.Element("Root");
            // Clears any earlier config so that Root ends with exactly one child, which the
            // SingleOrDefault in GetDataFromXML needs.
            root.RemoveAll();
            // Booleans and decimals are written through XmlConvert, as "true"/"false" and as
            // invariant numbers. GetDataFromXML reads these back with Convert.ToBoolean and with
            // an InvariantCulture decimal parse.
            var eTSConfig = new XElement("TSCreatorConfig",
                                            new XElement("FileNames", tsConfig.FileNames),
                                            new XElement("AudioPath", tsConfig.AudioPath),
                                            new XElement("SavingDir", tsConfig.SavingDir),
                                            new XElement("PictureDuration", tsConfig.PictureDuration),
                                            new XElement("ServiceID", tsConfig.ServiceID),
                                            new XElement("ServiceName", tsConfig.ServiceName),
                                            new XElement("ServiceProvider", tsConfig.ServiceProvider),
                                            new XElement("PmtPID", tsConfig.PmtPID),
                                            new XElement("TSID", tsConfig.TSID),
                                            new XElement("OriginalNetworkID", tsConfig.OriginalNetworkID),
                                            new XElement("NITVersionNumber", tsConfig.NITVersionNumber),
                                            new XElement("LCNs", tsConfig.LCNs),
                                            new XElement("PrivateData", tsConfig.PrivateData),
                                            new XElement("NITSendingInterval", tsConfig.NITSendingInterval),
                                            new XElement("OutputSize", tsConfig.OutputSize),
                                            new XElement("OutputQuality", tsConfig.OutputQuality),
                                            new XElement("Rate", tsConfig.Rate),
                                            new XElement("H264", tsConfig.H264),
                                            new XElement("FilterNullPKT", tsConfig.FilterNullPKT),
                                            new XElement("FileSeparatedSize", tsConfig.FileSeparatedSize),
                                            new XElement("RememberSetting", tsConfig.RememberSetting));
            root.Add(eTSConfig);

            //add LCN
            eTSConfig.Element("LCNs").RemoveAll();
            // The constructor above turned the list items into text rather than nested elements,
            // so that content is cleared and each entry is rebuilt here as an LCN element with its
            // four fields.
            foreach (LCN tsConfigLCN in tsConfig.LCNs)
            {
                var eLCN = new XElement("LCN",
                                new XElement("ServiceID", tsConfigLCN.ServiceID),
                                new XElement("LCN10", tsConfigLCN.LCN10),
                                new XElement("IsVisible", tsConfigLCN.IsVisible),
                                new XElement("logical_channel_number", tsConfigLCN.logical_channel_number));
                eTSConfig.Element("LCNs").Add(eLCN);
            }

            //add FileName

            eTSConfig.Element("FileNames").RemoveAll();
            // Files get the same rebuild: each becomes a MyFile element holding a FileName child,
            // the shape GetDataFromXML reads.
            foreach (MyFile tsConfigFile in tsConfig.FileNames)
            {
                XElement efile = new XElement("MyFile", new XElement("FileName", tsConfigFile.FileName));
                eTSConfig.Element("FileNames").Add(efile);
            }

            // Overwrites the file at the same path it was loaded from.
            document.Save(LCNListDatapath);
        }

        /// <summary>
        /// Leaves an empty Root in place, so the file still loads and GetDataFromXML then returns
        /// null.
        /// </summary>
        public static void RemoveFromXML()
        {
            var document = XDocument.Load(LCNListDatapath);
            var root = document.Element("Root");
            root.RemoveAll();
            document.Save(LCNListDatapath);
        }
    }
}
