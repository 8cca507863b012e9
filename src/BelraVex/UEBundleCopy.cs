/*
 * Refreshes the persistent data folder from the project's StreamingAssets folder. CopyBundle first
 * deletes the files directly inside BelraVexRoot.PersistentDataPath, then copies every .unity3d,
 * .bundle and .bytes file from StreamingAssets into it through DeepCopyFolderFiles.
 */
using System;
using UnityEngine;
using System.IO;
using BelraVex;

namespace BelraVex
{
    public class UEBundleCopy
    {
        public UEBundleCopy()
        {
        }

        public static bool CopyBundle()
        {
            string dstFolder = Application.dataPath + "/StreamingAssets";

            if (Directory.Exists(BelraVexRoot.PersistentDataPath))
            {
                // Only top-level files are deleted; subfolders and their contents remain, and
                // DelFile logs failures rather than throwing.
                string[] oldFiles = Directory.GetFiles(BelraVexRoot.PersistentDataPath);
                if (oldFiles.Length != 0)
                {
                    for (int i = 0; i < oldFiles.Length; i++)
                        BelraVexFileUtil.DelFile(oldFiles[i]);
                }
            }

            DeepCopyFolderFiles(dstFolder, BelraVexRoot.PersistentDataPath, "*" + BelraVexFileUtil.Unity3dExt);
            DeepCopyFolderFiles(dstFolder, BelraVexRoot.PersistentDataPath, "*" + BelraVexFileUtil.BundleExt);
            DeepCopyFolderFiles(dstFolder, BelraVexRoot.PersistentDataPath, "*" + BelraVexFileUtil.BytesExt);

            // Returns true whenever it finishes; a copy failure surfaces as an exception instead.
            return true;
        }

        public static void DeepCopyFolderFiles(String srcFolder, String dstFolder, String fileName)
        {
            // GetDirectories without a search option lists only immediate subfolders, so the
            // search covers the source folder and one level below it.
            String[] srcfolders = Directory.GetDirectories(srcFolder);
            String[] srcPaths = new String[srcfolders.Length + 1];//把自己也包含进来
            srcPaths[0] = srcFolder;//自己在前
            Array.Copy(srcfolders, 0, srcPaths, 1, srcfolders.Length);

            foreach (String srcPath in srcPaths)
            {
                String[] srcFiles = Directory.GetFiles(srcPath, fileName);//getdirectory(path) , pattname
                if (srcFiles.Length == 0)
                    continue;

                foreach (String filePath in srcFiles)
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    {
                        fileInfo.Attributes = FileAttributes.Normal;
                    }

                    String fileName1 = Path.GetFileName(filePath);
                    // Folder structure is flattened into dstFolder; with overwrite on, a later
                    // file of the same name replaces an earlier one, so subfolder files win over
                    // top-level ones.
                    File.Copy(filePath, System.IO.Path.Combine(dstFolder, fileName1), true);
                }
            }
        }

    }
}
