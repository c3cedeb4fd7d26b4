namespace TELRETIA.Common.Authorization
{
    using System;

    #region Enumerations

    /// <summary>
    /// Describes permission type to get specific information about permission
    /// </summary>
    [Serializable]
    public enum PermissionType
    {
        /// <summary>
        /// Default permission type. Denotes that every property has been filled with data from database
        /// </summary>
        ModulePermission,

        /// <summary>
        /// Denotes that record has isn't associated with any other permissions, that's why all properties are nulls. 
        /// True permissions are located in Role
        /// </summary>
        RolePermission
    }

    #endregion

    /// <summary>
    /// Defines the permissions
    /// </summary>
    [Serializable]
    public class Permission
    {
        /// <summary>
        /// Gets or sets the recorder.
        /// </summary>
        /// <value>
        /// The recorder.
        /// </value>
        public Int32? Recorder { get; set; }

        /// <summary>
        /// Gets or sets the record date.
        /// </summary>
        /// <value>
        /// The record date.
        /// </value>
        public DateTime? RecordDate { get; set; }

        /// <summary>
        /// Gets or sets the member role id.
        /// </summary>
        /// <value>
        /// The member role id.
        /// </value>
        public Int32? MemberRoleId { get; set; }

        /// <summary>
        /// Gets or sets the module id.
        /// </summary>
        /// <value>
        /// The module id.
        /// </value>
        public Int32? ModuleId { get; set; }

        /// <summary>
        /// Gets or sets the member role module id.
        /// </summary>
        /// <value>
        /// The member role module id.
        /// </value>
        public Int32? MemberRoleModuleId { get; set; }

        /// <summary>
        /// Gets or sets the is reader.
        /// </summary>
        /// <value>
        /// The is reader.
        /// </value>
        public Boolean? IsReader { get; set; }

        /// <summary>
        /// Gets or sets the is writer.
        /// </summary>
        /// <value>
        /// The is writer.
        /// </value>
        public Boolean? IsWriter { get; set; }

        /// <summary>
        /// Gets or sets the is printer.
        /// </summary>
        /// <value>
        /// The is printer.
        /// </value>
        public Boolean? IsPrinter { get; set; }

        /// <summary>
        /// Gets or sets the is remover.
        /// </summary>
        /// <value>
        /// The is remover.
        /// </value>
        public Boolean? IsRemover { get; set; }

        /// <summary>
        /// Gets or sets the is creator.
        /// </summary>
        /// <value>
        /// The is creator.
        /// </value>
        public Boolean? IsCreator { get; set; }
        /// <summary>
        /// For RolePermission records the other nullable fields stay null, and this role holds the
        /// permissions instead.
        /// </summary>
        public Int32? RoleId { get; set; }

        /// <summary>
        /// Indicates that user is granted role. 
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is granted role; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsGrantedRole { get; set; }

        ///<summary>
        /// Indicates permission type 
        /// </summary>
        public PermissionType PermissionType { get; set; }
    }
}
