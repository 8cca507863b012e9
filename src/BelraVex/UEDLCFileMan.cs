/*
 * Keeps a persisted copy of the asset version file in line with the copy shipped in the build.
 * LoadDLCFile reads the shipped copy through Resources at once. BeginCheckFile fetches it from
 * streaming assets through a UEDownLoading, which Update must keep pumping until OnLoadDLCFile
 * fires. When the shipped version is newer or has a different SepVersion, the bundle directory is
 * emptied and the shipped version is saved there. Every path ends in Release, which sets the state
 * to FINISHED, so IsFinished is the completion signal.
 */
using System;
using System.IO;
using UnityEngine;
using Update;

namespace BelraVex
{
	public class UEDLCFileMan
	{
		const string VERSION_NAME = "version.txt";
		const string VERSION_PATH = "Version/version";
		/// <summary>
		/// Version parsed from the copy shipped with the build; this is what CopyFile writes out.
		/// </summary>
		Update.AssetVersion mStreamFile;
		/// <summary>
		/// Version read back from the bundle directory, the copy checked for staleness.
		/// </summary>
		Update.AssetVersion mPersistFile;

		UEDownLoading mFileDownLoading;
		DLCFILE_STATE mState;

		public UEDLCFileMan()
		{
			mStreamFile = new Update.AssetVersion();
			mPersistFile = new Update.AssetVersion();
		}

		#region public interface

		public bool IsSmallClient
		{
			get;set;
		}

		public bool IsFinished()
		{
			return mState == DLCFILE_STATE.FINISHED;
		}

		/// <summary>
		/// Must run every frame while a BeginCheckFile load is in flight.
		/// </summary>
		public void Update()
		{
			if ( mFileDownLoading != null )
			{
				if ( mFileDownLoading.CanDestroy() )
				{
					mFileDownLoading.Release();
					mFileDownLoading = null;
				}
				else
				{
					mFileDownLoading.Update();
				}
			}
		}

		/// <summary>
		/// Every path returns true, so callers learn the outcome only through IsFinished.
		/// </summary>
		public bool LoadDLCFile()
		{
			mState = DLCFILE_STATE.BEGIN;
			mPersistFile.LoadVersionForCheck(BelraVexFileUtil.BUNDLE_DIRECTORY + UEUpdate.VersionName);

			TextAsset version = Resources.Load(VERSION_PATH) as TextAsset;
			if( null == version )
			{
				Release();
				return true;
			}
			if ( !mStreamFile.LoadVersionFromBytes(version.bytes) )
			{
				Release();
				return true;
			}
			// A different SepVersion forces a copy whatever the Version. Otherwise a copy happens
			// when the persisted Version is missing (0 or below) or older, e.g. persisted 3
			// against shipped 5.
			if ( mPersistFile.SepVersion != mStreamFile.SepVersion )
			{
				CopyFile(version.bytes);
			}
			else if ( mPersistFile.Version <= 0 || mPersistFile.Version < mStreamFile.Version )
			{
				CopyFile(version.bytes);
			}
			Release();
			return true;
		}

		public bool BeginCheckFile()
		{
			mState = DLCFILE_STATE.BEGIN;
			// Reset first so an earlier run's flag does not carry over.
			IsSmallClient = false;
			mPersistFile.LoadVersionForCheck(BelraVexFileUtil.BUNDLE_DIRECTORY + VERSION_NAME);

			mState = DLCFILE_STATE.LOADING;
			UELoadParam param = new UELoadParam();
			param.Name = VERSION_NAME;
			param.CallAction = OnLoadDLCFile;
			param.FromStreamingAssets = true;
			if (mFileDownLoading == null)
			{
				mFileDownLoading = new UEDownLoading(param);
			}
            
			if (!mFileDownLoading.BeginLoad())
			{
				Release();
				return true;
			}
			mFileDownLoading.Update();

			return true;
		}

		public void Release()
		{
			mStreamFile.Clear();
			mPersistFile.Clear();
			if (mFileDownLoading != null)
			{
				mFileDownLoading.Release();
				mFileDownLoading = null;
			}
			mState = DLCFILE_STATE.FINISHED;
		}

		#endregion
		#region private function

		private void OnLoadDLCFile(string name, UEDownLoading loading)
		{
			if (loading == null || !loading.IsValid())
			{
				SetIsSmallClient();
				Release();
				return;
			}

			byte[] btData = loading.WWWLoad.bytes;
			if (btData == null)
			{
				SetIsSmallClient();
				Release();
				return;
			}
			

			if ( !mStreamFile.LoadVersionFromBytes(btData) )
			{
				SetIsSmallClient();
				Release();
				return;
			}
			if ( AssetVersion.IsLess(mPersistFile, mStreamFile) )
			{
				CopyFile(btData);
			}
			SetIsSmallClient();
			Release();
		}

		private void SetIsSmallClient()
		{
			// A shipped version of 0 and 0 marks the build as a small client.
			if (mStreamFile.SepVersion == 0 && mStreamFile.Version == 0)
			{
				IsSmallClient = true;
			}
		}

		private void CleanFile()
		{
			try
			{
				string path = BelraVexFileUtil.BUNDLE_DIRECTORY;
				path = Path.GetFullPath(path);
				DirectoryInfo directory = new DirectoryInfo(path);
				if (!directory.Exists)
				{
					directory.Create();
				}
				else
				{
					// Attributes are reset to Normal so read-only files can still be deleted; only
					// files directly in the directory go, subdirectories stay.
					directory.Attributes = FileAttributes.Normal;
					FileInfo[] files = directory.GetFiles();
					foreach (FileInfo file in files)
					{
						file.Attributes = FileAttributes.Normal;
						file.Delete();
					}
				}
			}
			catch (Exception e)
			{
				UELogMan.LogException(e, LoggerFile.LF_DEFAULT);
			}
		}

		private void CopyFile(byte[] data)
		{
			try
			{
				// CleanFile logs its own failures, so the save below still runs.
				mPersistFile.Clear();
				CleanFile();
				string file = Path.GetFullPath(BelraVexFileUtil.BUNDLE_DIRECTORY) + VERSION_NAME;
				mStreamFile.SaveVersion(file);
			}
			catch ( Exception e )
			{
				UELogMan.LogException(e, LoggerFile.LF_DEFAULT);
			}
		}

		#endregion
	}

}
