/*
 * Parses a text asset of CRLF-separated channel lines into channelSets, prints a flavor block for
 * every channel, then copies two jar files per channel into a folder named after it. Start runs
 * the whole flow, and both later loops read channelSets in file order. CopyDirectory recursively
 * copies a folder tree.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class ChannelResourceSet : MonoBehaviour {
    public TextAsset txt;
    public List<ChannelSet> channelSets;
    /// <summary>
    /// One comma-separated line: name, liantongPayFileName, dianxinChannelID, suffix, in that
    /// order; suffix may be empty.
    /// </summary>
    public struct ChannelSet
    {
        public string channelName;
        public string liantongPayFileName;
        public string dianxinChannelID;
        public string suffix;

        public ChannelSet(string s)
        {
            // Fewer than four comma fields throws IndexOutOfRangeException; extra fields are
            // ignored.
            string[] ss = s.Split(',');
            channelName = ss[0];
            liantongPayFileName = ss[1];
            dianxinChannelID = ss[2];
            suffix = ss[3];
        }
    }
	// Use this for initialization
	void Start () {
        string str = txt.text;

        // Only CRLF splits entries, so an LF-only file parses as one line; blank lines are
        // dropped.
        string[] ss = str.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

        print(ss.Length);
        channelSets = new List<ChannelSet>();
        foreach (string s in ss)
        {
            ChannelSet cs = new ChannelSet(s);
            channelSets.Add(cs);
        }

        string group = string.Empty;
        foreach (ChannelSet cs in channelSets)
        {
            // Example: line "a,7,99," gives "a{", then manifestPlaceholders = [channelID: "99"],
            // then "}"; with suffix ".x", an applicationIdSuffix ".x" line is added before the
            // brace.
            string tempStr = "\n" + cs.channelName + "{\n" + "manifestPlaceholders = [channelID: \"" + cs.dianxinChannelID + "\"]";
            if (!string.IsNullOrEmpty(cs.suffix))
            {
                tempStr += "\napplicationIdSuffix \"" + cs.suffix + "\"\n}";
            }
            else
            {
                tempStr += "\n}";
            }
            group += tempStr;
        }
        print(group);

        string srcdir = "E:\\工作目录\\2015年工作\\0711变形坦克游戏\\渠道对接\\安卓三网融合包\\坦克-联通";
        string desdir = "E:\\工作目录\\2015年工作\\0711变形坦克游戏\\渠道对接\\安卓三网融合包\\src";
        foreach (ChannelSet cs in channelSets)
        {
           
            CopyPayFile(cs,srcdir, desdir);
        }

    }

    void CopyPayFile(ChannelSet channelSet, string srcdir, string desdir)//srcDir:preDir
    {
        // The source folder name is a fixed prefix, then liantongPayFileName, then a fixed suffix;
        // both paths end in a backslash so file names append directly.
        string srcPayFileDir = srcdir + "\\offline1482802243758_000" + channelSet.liantongPayFileName + "_20161227\\";
        string desPayFileDir = desdir + "\\" + channelSet.channelName + "\\";
        string base_jar = "Multimode_UniPay_base.jar";
        string payInfo_jar = "Multimode_UniPay_payinfo.jar";
        // Channels without a source folder are reported and skipped, and the loop moves on.
        if (!Directory.Exists(srcPayFileDir))
        {
            print(channelSet.channelName + " can't be found");
            return;
        }
        if (!Directory.Exists(desPayFileDir))
        {
            Directory.CreateDirectory(desPayFileDir);
        }
        // File.Copy without overwrite throws if the jar already exists at the destination, so
        // destination folders must not yet hold these jars.
        File.Copy(srcPayFileDir+base_jar,desPayFileDir+base_jar);
        File.Copy(srcPayFileDir + payInfo_jar, desPayFileDir + payInfo_jar);

    }
    void CopyDirectory(string srcdir, string desdir)//srcDir:preDir
    {
        // Copies srcdir's last folder name under desdir; a trailing backslash on desdir avoids a
        // doubled separator.
        string folder = srcdir.Substring(srcdir.LastIndexOf("\\") + 1);//源文件夹
        string desfolderdir = desdir + "\\" + folder;

        if (desdir.LastIndexOf("\\") == (desdir.Length - 1))
        {
            desfolderdir = desdir + folder;
        }
        string[] filenames = Directory.GetFileSystemEntries(srcdir);//得到当前文件夹下的所以文件和文件夹名称
        foreach (string file in filenames)//遍历所有的文件和目录
        {
            if (Directory.Exists(file))//先当作目录处理如果存在这个目录就递归Copy该目录下面的文件
            {
                string currentdir = desfolderdir + "\\" + file.Substring(file.LastIndexOf("\\") + 1);//目的文件夹
                if (!Directory.Exists(currentdir))
                {
                    Directory.CreateDirectory(currentdir);
                }
                // Recursion passes desfolderdir as the new parent, so each level appends its own
                // folder name.
                CopyDirectory(file, desfolderdir);
            }

            else//否则直接Copy文件
            {
                string desfileName = file.Substring(file.LastIndexOf("\\") + 1);
                desfileName = desfolderdir + "\\" + desfileName;

                if (!Directory.Exists(desfolderdir))
                {
                    Directory.CreateDirectory(desfolderdir);
                }
                File.Copy(file, desfileName);
            }
        }
    }
}
