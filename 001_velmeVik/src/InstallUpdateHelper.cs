/*
 * Compares a version reported by a remote JSON API with a local version.txt, then downloads and
 * installs an update package. CheckUpdate fills LocalVersion, RemoteVersion and UpdateContent.
 * DownloadPackage saves {lastUpdateName}.zip into syviviaPath, or saves an MSI installer to the
 * desktop when the zip is unavailable. UndatePackage expects that zip in place, unpacks it, copies
 * the files out, rewrites version.txt and deletes the zip and the extracted folder. All paths and
 * URLs are fixed by the constructor.
 */
using ICSharpCode.SharpZipLib.Zip;
using MyOA.URIResource;
using System;
using System.IO;
using System.Text;

namespace velmeVik
{
    public class InstallUpdateHelper
    {
        /// <summary>
        /// syviviaPath holds version.txt, the downloaded zip and its extraction folder; installed
        /// files go to appletPath, or to basePath when their path contains syviviaUnstall.
        /// </summary>
        string basePath = string.Empty;
        string syviviaPath = string.Empty;
        string appletPath = string.Empty;
        /// <summary>
        /// installUrl is the base URL of the package downloads, apiUrl returns the version JSON,
        /// and lastUpdateName names both the zip and its extraction folder.
        /// </summary>
        string installUrl = string.Empty;
        string apiUrl = string.Empty;
        string lastUpdateName = string.Empty;
        /// <summary>
        /// Yields data.version only when the response's status field reads 200; any network, parse
        /// or missing-key exception is swallowed and gives an empty string.
        /// </summary>
        private string getRemoteVersion()
        {
            string remoteVersion = string.Empty;
            using( System.Net.WebClient myWebClient = new System.Net.WebClient() )
            {
                myWebClient.Encoding = Encoding.UTF8;
                try
                {
                    string ret = myWebClient.DownloadString( apiUrl );
                    JsonData jd = JsonMapper.ToObject( ret );
                    if( jd["status"].ToString() == "200" )
                    {
                        remoteVersion = jd["data"]["version"].ToString();
                    }
                }
                catch
                { }
            }
            return remoteVersion;
        }

        /// <summary>
        /// Also copies data.content into content; on failure or a non-200 status, content keeps the
        /// caller's value.
        /// </summary>
        private string getRemoteVersion( ref string content )
        {
            string remoteVersion = string.Empty;
            using( System.Net.WebClient myWebClient = new System.Net.WebClient() )
            {
                myWebClient.Encoding = Encoding.UTF8;
                try
                {
                    string ret = myWebClient.DownloadString( apiUrl );
                    JsonData jd = JsonMapper.ToObject( ret );
                    if( jd["status"].ToString() == "200" )
                    {
                        remoteVersion = jd["data"]["version"].ToString();
                        content = jd["data"]["content"].ToString();
                    }
                }
                catch
                { }
            }
            return remoteVersion;
        }

        /// <summary>
        /// The whole text is returned as is, so a trailing newline in version.txt becomes part of
        /// the version and no longer equals the remote one.
        /// </summary>
        private string getLocalVersion()
        {
            string localVersion = string.Empty;
            string path = Path.Combine( syviviaPath,"version.txt" );
            if( File.Exists( path ) )
            {
                localVersion = File.ReadAllText( path );
            }
            return localVersion;
        }

        private void updateLocalVersion( string version )
        {
            string path = Path.Combine( syviviaPath,"version.txt" );
            File.WriteAllText( path,version );
        }

        /// <summary>
        /// Returns false on the first entry that would land outside dstFolder, on any exception
        /// while extracting, or when the zip cannot be opened; files written before the failure
        /// stay on disk.
        /// </summary>
        private bool unZipFile( string zipFile,string dstFolder )
        {
            if( !Directory.Exists( dstFolder ) )
            {
                Directory.CreateDirectory( dstFolder );
            }
            try
            {
                ZipInputStream s = new ZipInputStream( File.OpenRead( zipFile ) );
                ZipEntry theEntry = null;
                string path = dstFolder;
                string rootDir = string.Empty;
                try
                {
                    while( (theEntry = s.GetNextEntry()) != null )
                    {
                        if( !isInsideFolder( dstFolder,dstFolder + "/" + theEntry.Name ) )
                        {
                            return false;
                        }
                        // rootDir is the first directory segment plus its backslash: for entry
                        // app/bin/a.dll the directory is app\bin, the backslash sits at index 3,
                        // and rootDir becomes app\; for app/a.dll it stays app.
                        rootDir = Path.GetDirectoryName( theEntry.Name );
                        if( rootDir.IndexOf( "\\" ) >= 0 )
                        {
                            rootDir = rootDir.Substring( 0,rootDir.IndexOf( "\\" ) + 1 );
                        }
                        string directoryName = Path.GetDirectoryName( theEntry.Name );
                        string fileNames = Path.GetFileName( theEntry.Name );
                        if( directoryName != "" )
                        {
                            if( !Directory.Exists( dstFolder + "/" + directoryName ) )
                            {
                                path = dstFolder + "/" + directoryName;
                                Directory.CreateDirectory( path );
                            }
                        }
                        else if( directoryName == "" && fileNames != "" )
                        {
                            path = dstFolder;
                        }
                        else if( directoryName != "" && fileNames != "" )
                        {
                            if( directoryName.IndexOf( "\\" ) > 0 )
                            {
                                path = dstFolder + "/" + directoryName;
                            }
                        }
                        // For app/a.dll both values are app, so path is set to dstFolder/app even
                        // when that folder already existed and was not created above.
                        if( directoryName == rootDir )
                        {
                            path = dstFolder + "/" + rootDir;
                        }
                        if( fileNames != String.Empty )
                        {
                            if( !isInsideFolder( dstFolder,path + "/" + fileNames ) )
                            {
                                return false;
                            }
                            FileStream streamWriter = File.Create( path + "/" + fileNames );
                            int size = 2048;
                            byte[] data = new byte[2048];
                            // Read returns 0 at the end of the current entry, not of the archive,
                            // which ends this 2048-byte copy loop.
                            while( true )
                            {
                                size = s.Read( data,0,data.Length );
                                if( size > 0 )
                                {
                                    streamWriter.Write( data,0,size );
                                }
                                else
                                {
                                    break;
                                }
                            }
                            streamWriter.Close();
                        }
                    }
                }
                catch
                {
                    return false;
                }
                finally
                {
                    s.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool isInsideFolder( string folder,string target )
        {
            string root = Path.GetFullPath( folder ).TrimEnd( '\\','/' ) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath( target );
            return full.StartsWith( root,StringComparison.OrdinalIgnoreCase );
        }

        /// <summary>
        /// Returns 0 with a success message, or 1 with msg set to an unpack-failure message or an
        /// exception's text. A missing zip makes unZipFile return false, so the result is 1.
        /// </summary>
        public int UndatePackage( out string msg )
        {
            msg = "更新成功";
            try
            {
                int status = 0;
                string zipFile = Path.Combine( syviviaPath,string.Format( "{0}.zip",lastUpdateName ) );
                string extractPath = Path.Combine( syviviaPath,lastUpdateName );
                bool unzipSuccess = unZipFile( zipFile,extractPath );
                if( unzipSuccess )
                {
                    // Files are copied flat by name: package subfolders are dropped, and files
                    // with the same name overwrite each other at the destination.
                    string[] files = Directory.GetFiles( extractPath,"*.*",SearchOption.AllDirectories );
                    foreach( string file in files )
                    {
                        if( file.IndexOf( "dorveRio" ) > 0 )
                            continue;
                        if( file.IndexOf( "velmeVik" ) > 0 )
                            continue;
                        if( file.IndexOf( "obleRio" ) > 0 )
                            continue;
                        string dstFile = string.Empty;
                        FileInfo fi = new FileInfo( file );
                        // Unlike the three skip checks, this test also accepts a match at index 0.
                        if( file.IndexOf( "syviviaUnstall" ) >= 0 )
                        {
                            dstFile = Path.Combine( basePath,fi.Name );
                        }
                        else
                        {
                            dstFile = Path.Combine( appletPath,fi.Name );
                        }
                        File.Copy( file,dstFile,true );
                    }
                    // The version is fetched again rather than taken from CheckUpdate; if that
                    // request fails, an empty string is written and the next CheckUpdate reports
                    // an update.
                    string remoteVersion = getRemoteVersion();
                    updateLocalVersion( remoteVersion );
                }
                else
                {
                    status = 1;
                    msg = "解压包失败";
                }
                // Cleanup runs whether or not unpacking succeeded; extractPath exists because
                // unZipFile creates it before opening the zip. An exception while copying skips
                // cleanup.
                File.Delete( zipFile );
                string[] filenames = Directory.GetFiles( extractPath,"*.*",SearchOption.AllDirectories );
                foreach( string filename in filenames )
                {
                    File.Delete( filename );
                }
                Directory.Delete( extractPath,true );
                return status;
            }
            catch(Exception e)
            {
                msg = e.Message;
                return 1;
            }
        }

        /// <summary>
        /// Returns 0 when the zip was saved into syviviaPath, 1 when only syviviaAppletSetup.msi
        /// could be fetched and was saved to the desktop, and 2 when neither gave any bytes; only 0
        /// leaves the file UndatePackage reads. Download yields an empty array on failure, so a
        /// failed request and a missing file look alike.
        /// </summary>
        public int DownloadPackage()
        {
            int result = 0;
            string fileUrl = string.Format( "{0}/{1}.zip",installUrl,lastUpdateName );
            byte[] fileBytes = OSSOperation.Download( fileUrl );
            if( fileBytes.Length == 0 )
            {
                fileUrl = string.Format( "{0}/syviviaAppletSetup.msi",installUrl );
                fileBytes = OSSOperation.Download( fileUrl );
                if( fileBytes.Length == 0 )
                {
                    return 2;
                }
                else
                {
                    string desktopFolder = Environment.GetFolderPath( Environment.SpecialFolder.Desktop );
                    string filePath = Path.Combine( desktopFolder,"SyviviaAppletSetup.msi" );
                    File.WriteAllBytes( filePath,fileBytes );
                    return 1;
                }
            }
            else
            {
                string filePath = Path.Combine( syviviaPath,string.Format( "{0}.zip",lastUpdateName ) );
                File.WriteAllBytes( filePath,fileBytes );
                return result;
            }
        }

        /// <summary>
        /// Empty until CheckUpdate runs; each call refreshes all three.
        /// </summary>
        private string localVersion = string.Empty;
        public string LocalVersion
        {
            get { return localVersion; }
        }
        private string remoteVersion = string.Empty;
        public string RemoteVersion
        {
            get { return remoteVersion; }
        }
        private string updateContent = string.Empty;
        public string UpdateContent
        {
            get { return updateContent; }
        }

        /// <summary>
        /// 检查更新
        /// </summary>
        /// <returns>-1：未找到更新 0：无更新 1：有更新</returns>
        public int CheckUpdate()
        {
            // The strings are compared exactly and case-sensitively, not as version numbers: local
            // 1.2.0 against remote 1.2.1 gives 1, and so would remote 1.1.9. An empty remote
            // version gives -1 whatever the local one is.
            localVersion = getLocalVersion();
            remoteVersion = getRemoteVersion( ref updateContent );
            if( remoteVersion.Length == 0 )
                return -1;
            if( localVersion.Equals( remoteVersion ) )
                return 0;
            return 1;
        }

        public InstallUpdateHelper( string basePath,string syviviaPath,string appletPath,string installUrl, string apiUrl,string lastUpdateName )
        {
            this.basePath = basePath;
            this.syviviaPath = syviviaPath;
            this.appletPath = appletPath;
            this.installUrl = installUrl;
            this.apiUrl = apiUrl;
            this.lastUpdateName = lastUpdateName;
        }
    }
}
