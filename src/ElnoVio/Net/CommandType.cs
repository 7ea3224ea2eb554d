using System;
using System.Collections.Generic;

namespace ElnoVio.Net
{
    /// <summary>
    /// The CommandType enumeration defines the possible commands that can be issued
    /// to an FTP/S server.
    /// </summary>
    /// <remarks>All commands EXCEPT QUIT are fully supported.</remarks>
    public enum CommandType : long
    {
        /// <summary>
        /// Supported.
        /// </summary>
        Abort = 0x0000,

        /// <summary>
        /// Supported.
        /// </summary>
        Account = 0x0001,

        /// <summary>
        /// Supported.
        /// </summary>
        Allocate = 0x0002,

        /// <summary>
        /// Supported. Used to add/modify a file on an FTP/S server.
        /// </summary>
        Append = 0x0004,

        /// <summary>
        /// Supported.
        /// </summary>
        Auth = 0x0008,

        /// <summary>
        /// Supported. Used to change the current working directory.
        /// </summary>
        ChangeWorkingDirectory = 0x0010,

        /// <summary>
        /// Supported. Used to delete a directory or file.
        /// </summary>
        Delete = 0x0020,

        /// <summary>
        /// Supported. Returns a list of extended features supported by the server.
        /// </summary>
        Features = 0x0040,

        /// <summary>
        /// Supported.
        /// </summary>
        Help = 0x0080,

        /// <summary>
        /// Supported. Returns a detailed list of the entries in a directory including all details about the entries; used to show complete details of the entries.
        /// </summary>
        List = 0x0100,

        /// <summary>
        /// Supported. Used to log the client out of the FTP/S server.
        /// </summary>
        Logout = 0x0200,
        
        /// <summary>
        /// Supported. Used to create a directory on an FTP/S server.
        /// </summary>
        MakeDirectory = 0x0400,
        
        /// <summary>
        /// Supported.
        /// </summary>
        Mode = 0x0800,
        
        /// <summary>
        /// Supported. Returns a list of the entries in a directory; used for listing directory entries in a machine parsable format.
        /// </summary>
        NameList = 0x1000,

        /// <summary>
        /// Not supported.
        /// </summary>
        Noop = 0x2000,

        /// <summary>
        /// Supported tells the server to open a DATA port for transfers in PASSIVE mode.
        /// </summary>
        Passive = 0x4000,

        /// <summary>
        /// Supported used by the client to pass the client's password to the server.
        /// </summary>
        Password = 0x8000,

        /// <summary>
        /// Supported. Used to set the transfer port for data transfers.
        /// </summary>
        Port = 0x10000,

        /// <summary>
        /// Supported. Returns the full pathname of the current working directory.
        /// </summary>
        PrintWorkingDirectory = 0x20000,

        /// <summary>
        /// Supported. Sets the data channel protection level.
        /// </summary>
        Protection = 0x40000,

        /// <summary>
        /// Supported. Used to flush all user information (this is the same as logging out and logging back in).
        /// </summary>
        Reinitialize = 0x80000,

        /// <summary>
        /// Used to initiate renaming of a file on the FTP/S server.
        /// </summary>
        RenameFrom = 0x100000,
        
        /// <summary>
        /// Used to immediately follow the RenameFrom command and initiates the actual rename action.
        /// </summary>
        RenameTo = 0x200000,
        
        /// <summary>
        /// Supported. Used to remove a directory on the FTP/S server.
        /// </summary>
        RemoveDirectory = 0x400000,
        
        /// <summary>
        /// Currently not implemented.
        /// </summary>
        Restart = 0x800000,

        /// <summary>
        /// Supported. Used to read a file from the server.
        /// </summary>
        Retrieve = 0x1000000,

        /// <summary>
        /// Supported. Used to get information about the FTP/S server (i.e. if commands are supported, etc.)
        /// </summary>
        SiteParameters = 0x2000000,

        /// <summary>
        /// Supported.
        /// </summary>
        Size = 0x4000000,

        /// <summary>
        /// Supported. Used to get the current status of the FTP/S server or connection.
        /// </summary>
        Status = 0x8000000,
        
        /// <summary>
        /// Supported. Used to upload a file to the FTP/S server.
        /// </summary>
        Store = 0x10000000,

        /// <summary>
        /// Used to upload a file to the FTP/S server and the server will generate a unique name for the file being uploaded.
        /// </summary>
        StoreUnique = 0x20000000,
        
        /// <summary>
        /// Currently not implemented.
        /// </summary>
        StructureMount = 0x40000000,

        /// <summary>
        /// Supported. Used to determine what type of FTP/S server we are connected to.
        /// </summary>
        System = 0x80000000,

        /// <summary>
        /// Mostly Supported. Used to set the data transfer type.
        /// </summary>
        Type = 0x100000000,

        /// <summary>
        /// Supported.
        /// </summary>
        User = 0x200000000,
    }
}
