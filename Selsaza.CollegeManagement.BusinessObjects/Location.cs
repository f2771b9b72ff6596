/*
 * Extends City with three SelectList properties that feed country, state and city drop-down lists.
 */
using System.Web.Mvc;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Location : City
    {
        public SelectList Countries { get; set; }

        public SelectList States { get; set; }

        public SelectList Cities { get; set; }
    }
}
