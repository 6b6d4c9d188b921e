using System.Data;

namespace Cylaza.Mediware.CAS.Domain
{
    /// <summary>
    /// The hospital's own details.
    /// </summary>
    public class HospitalBLL
    {
        /// <summary>
        /// The hospital row: HOSPITAL_NAME and HOSPITAL_ADDRESS.
        /// </summary>
        public DataTable GetHospitalInformation()
        {
            return StoreDatabase.Fill("SELECT hospital_name, hospital_address FROM hospital");
        }
    }
}
