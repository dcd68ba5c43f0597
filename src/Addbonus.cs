/*
 * Builds a level file by joining two XML text assets. The second asset supplies a table from each
 * answer string to its bonus words, and the first supplies the levels. Start fills both
 * collections from the assets and then calls CreateXML. CreateXML writes one level element per
 * loaded level, in asset order, with the bonus words looked up by that level's answers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class Addbonus : MonoBehaviour
{


    public TextAsset textAsset;
    public TextAsset textAsset2;
    private List<WordData> datas;
    /// <summary>
    /// Keyed by the exact answers attribute text of the second asset, so a level's answers must
    /// match that text character for character.
    /// </summary>
    private Dictionary<string, string> bonuswords;
    public class WordData
    {
        public string id;                               //关卡数
        public string letters;                          //所有字母组合，去除重复字母
        public string answers;                          //覆盖所有字母的答案组成    
        public string offset;                           //小圆之间的距离
        public string pos;                              //粒子星球所在位置
        public string size;                             //粒子星球的大小
        public string bonuswords;                       //奖励词组
        public WordData(string _id, string _letters, string _answers, string _offset, string _pos, string _size,string _bonuswords)
        {
            id = _id;
            letters = _letters;
            answers = _answers;
            offset = _offset;
            pos = _pos;
            size = _size;
            bonuswords = _bonuswords;
        }
    }
    // Use this for initialization
    void Start()
    {
        datas = new List<WordData>();
        bonuswords = new Dictionary<string, string>();

        XmlDocument xmlDoc2 = new XmlDocument();
        // With no resolver, parsing does not fetch external DTDs or entities.
        xmlDoc2.XmlResolver = null;
        xmlDoc2.LoadXml(textAsset2.text);
        XmlNodeList nodelist = xmlDoc2.SelectSingleNode("objects").ChildNodes;
        foreach (XmlElement xe in nodelist)
        {
            // Add throws if two entries share the same answers value, which stops Start before any
            // level is read.
            bonuswords.Add(xe.GetAttribute("answers"), xe.GetAttribute("bonuswords"));
        }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);
        XmlNodeList nodeslist = xmlDoc.SelectSingleNode("Object").ChildNodes;
        string _id = string.Empty;
        string _letters = string.Empty;
        string _answers = string.Empty;
        string _offset = string.Empty;
        string _pos = string.Empty;
        string _size = string.Empty;
        string _bonuswords = string.Empty;
        foreach (XmlElement xe in nodeslist)
        {
            _id = xe.GetAttribute("id");
            _letters = xe.GetAttribute("letters");
            _answers = xe.GetAttribute("answers");
            _offset = xe.GetAttribute("offset");
            _pos = xe.GetAttribute("pos");
            _size = xe.GetAttribute("size");
            // The indexer throws if a level's answers value has no entry in the bonus table. That
            // stops the loop, so CreateXML is never reached.
            _bonuswords = bonuswords[_answers];

            datas.Add(new WordData(_id, _letters, _answers, _offset, _pos, _size, _bonuswords));
        }

        CreateXML();
    } 

	// Update is called once per frame
	void Update () {
	
	}

    public void CreateXML()
    {
        // The file is written only if it already exists, and it is then fully replaced by the new
        // document.
        string fileName = Application.dataPath + "/LevelBuild.xml";
        if (File.Exists(fileName))
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement root = xmlDoc.CreateElement("Object");

            foreach (WordData wordData in datas)
            {
                XmlElement elementChild = xmlDoc.CreateElement("level");
                elementChild.SetAttribute("id", wordData.id);
                // The same element is appended after each attribute. A node already in the tree is
                // moved rather than copied, so each level still ends up as a single child holding
                // all seven attributes.
                root.AppendChild(elementChild);

                elementChild.SetAttribute("letters", wordData.letters);
                root.AppendChild(elementChild);

                elementChild.SetAttribute("answers", wordData.answers);
                root.AppendChild(elementChild);

                elementChild.SetAttribute("offset", wordData.offset);
                root.AppendChild(elementChild);

                elementChild.SetAttribute("pos", wordData.pos);
                root.AppendChild(elementChild);

                elementChild.SetAttribute("size", wordData.size);
                root.AppendChild(elementChild);

                elementChild.SetAttribute("bonuswords", wordData.bonuswords);
                root.AppendChild(elementChild);
            }
            xmlDoc.AppendChild(root);
            xmlDoc.Save(fileName);
        }
    }
}
