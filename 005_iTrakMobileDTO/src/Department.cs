/*
 * User's department, stored apart from ITrakUser, known only by Id.
 */
using System;

namespace iTrak.Mobile.DTO
{
    public class Department
    {
        public Guid Id { get; set; }
    }
}
