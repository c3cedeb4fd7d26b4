namespace TELRETIA.Common.Authorization
{
    using System;

    [Serializable]
    public class ReadWritePrint
    {
        public bool IsInactive { get; set; }

        public Int32 ModuleID { get; set; }

        public Int32 RoleModuleID { get; set; }

        /// <summary>
        /// Gets or sets the name of the role module.
        /// </summary>
        /// <value>
        /// The name of the role module.
        /// </value>
        public String RoleModuleName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can read.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can read; otherwise, <c>false</c>.
        /// </value>
        public Boolean CanRead { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can write.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can write; otherwise, <c>false</c>.
        /// </value>
        public Boolean CanWrite { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can print.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can print; otherwise, <c>false</c>.
        /// </value>
        public Boolean CanPrint { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can delete.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can delete; otherwise, <c>false</c>.
        /// </value>
        public Boolean CanDelete { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can create.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can create; otherwise, <c>false</c>.
        /// </value>
        public Boolean CanCreate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is module enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is module enabled; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsModuleEnabled { get; set; }

        public ReadWritePrint() { }

        /// <summary>
        /// Parameter order differs from property order; isInactive sits between print and delete,
        /// so check the positions when calling.
        /// </summary>
        public ReadWritePrint(Int32 aRoleModuleId, String aRoleModuleName, Boolean read, Boolean write, Boolean print, Boolean isInactive, Boolean delete, Boolean create, Boolean isModuleEnabledForGroup)
        {
            // ModuleID is not set here and keeps its default of zero.
            RoleModuleID = aRoleModuleId;
            RoleModuleName = aRoleModuleName;
            CanRead = read;
            CanWrite = write;
            CanPrint = print;
            IsInactive = isInactive;
            CanDelete = delete;
            CanCreate = create;
            IsModuleEnabled = isModuleEnabledForGroup;
        }

        /// <summary>
        /// An inactive module never grants access, whatever its flags are.
        /// </summary>
        public Boolean HasScreenAccess()
        {
            if (this.IsInactive)
            {
                return false;
            }
            // Any single right is enough; IsModuleEnabled is not considered.
            return CanRead || CanWrite || CanPrint || CanDelete || CanCreate;
        }
    }
}
