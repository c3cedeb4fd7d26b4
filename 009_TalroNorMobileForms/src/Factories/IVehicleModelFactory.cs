/*
 * Factory contract for vehicle models: one from a Vehicle DTO and group id, or a list for a report
 * id and group id.
 */
using TELRETIA.Portable.DTO.Vehicle;
using TalroNor.Mobile.Forms.Models;
using System;
using System.Collections.Generic;

namespace TalroNor.Mobile.Forms.Factories
{
    public interface IVehicleModelFactory
    {
        VehicleModel Create(Vehicle vehicle, int groupId);
        List<VehicleModel> Create(Guid reportId, int groupId);
    }
}
