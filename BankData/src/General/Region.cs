/*
 * Builds a tree of administrative regions once, when the type is first used, from Regions.xml in
 * the application base directory. Top-level regions go into Root, and every region is indexed by
 * Id in a private dictionary. Load walks nested Region elements depth-first and sets each one's
 * Parent, so ToFullName can climb back up to the province.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using JALRITIA.Utils;
using System.Text;

namespace JALRITIA.DORVITEC.Bank.Data.General
{
    /// <summary>
    /// 行政区域
    /// </summary>
    public partial class Region
    {
        private static readonly Dictionary<string, Region> regions = new Dictionary<string, Region>();

        /// <summary>
        /// 顶级区域（省）
        /// </summary>
        public static readonly List<Region> Root = new List<Region>();

        /// <summary>
        /// Loads Regions.xml beside the program when it exists: nested &lt;Region Id="…" Name="…"&gt;
        /// elements under the document element, provinces at the top.
        /// </summary>
        static Region()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Regions.xml");
            // With no file, Root stays empty and no error is raised.
            if (File.Exists(path))
            {
                XmlDocument document = new XmlDocument();
                document.Load(path);
                Load(document.DocumentElement, null, Root);
            }
        }

        private static void Load(XmlElement element, Region parent, List<Region> list)
        {
            // The relative XPath matches only direct Region children, so the recursion below
            // handles deeper levels.
            foreach (XmlElement e in element.SelectNodes("Region"))
            {
                Region region = new Region { Id = e.GetAttribute("Id"), Name = e.GetAttribute("Name"), Parent = parent };
                // With a duplicate Id, the later element replaces the earlier one here, but both
                // stay in their lists.
                regions[region.Id] = region;
                list.Add(region);
                Load(e, region, region.Children);
            }
        }

        /// <summary>
        /// 区域的唯一ID
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// 区域名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 上级区域
        /// </summary>
        public Region Parent { get; private set; }

        public override string ToString()
        {
            return Name;
        }

        private StringBuilder ToFullName(StringBuilder sb)
        {
            // Each ancestor's name is prepended, so province P and city C yield "PC", with no
            // separator.
            sb.Insert(0, Name);
            if ( Parent != null ) {
                Parent.ToFullName(sb);
            }
            return sb;
        }

        /// <summary>
        /// 返回区域的全名。
        /// </summary>
        public string ToFullName()
        {
            return ToFullName(new StringBuilder()).ToString();
        }
    }
}
