/*
 * Carries a page id, group id and mobile flag as one request value, with Equals and GetHashCode
 * built on the same three fields, so equal requests hash alike and can serve as keys in hash-based
 * collections.
 */
using System;

namespace TELRETIA.Portable.DTO
{
    public sealed class FieldDefFieldRequest : IEquatable<FieldDefFieldRequest>
    {
        public int PageId { get; set; }

        public int GroupId { get; set; }

        public bool IsForMobile { get; set; }

        public FieldDefFieldRequest()
        { }

        /// <summary>
        /// isForMobile defaults to true here, while the parameterless constructor leaves it false.
        /// </summary>
        public FieldDefFieldRequest(int pageId, int groupId, bool isForMobile = true) 
        {
            this.PageId = pageId;
            this.GroupId = groupId;
            this.IsForMobile = isForMobile;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FieldDefFieldRequest);
        }

        public bool Equals(FieldDefFieldRequest other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(this.PageId, other.PageId) && Equals(this.GroupId, other.GroupId) && Equals(this.IsForMobile, other.IsForMobile);
        }

        public override int GetHashCode()
        {
            int hashCode = -793848386;
            // The running value is multiplied before each field's hash is added, so field order
            // counts: PageId 1, GroupId 2 and PageId 2, GroupId 1 usually hash differently.
            hashCode = hashCode * -1521134295 + PageId.GetHashCode();
            hashCode = hashCode * -1521134295 + GroupId.GetHashCode();        
            hashCode = hashCode * -1521134295 + IsForMobile.GetHashCode();
            return hashCode;
        }
    }
}
