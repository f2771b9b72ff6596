using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.BusinessObjects.Enums;
using Selsaza.CollegeManagement.Common;
using Xunit;

namespace Selsaza.CollegeManagement.Tests
{
    public class CommonTests
    {
        [Fact]
        public void EnumToSelectListNamesEveryValueAndSelectsTheGivenOne()
        {
            var items = UserType.Teacher.ToSelectList().ToList();

            Assert.Equal(7, items.Count);
            Assert.Equal("Student", items[0].Text);
            Assert.Equal("1", items[0].Value);
            Assert.Equal("SuperAdmin", items[6].Text);
            Assert.Equal("7", items[6].Value);
            Assert.Equal(new[] { "Teacher" }, items.Where(i => i.Selected).Select(i => i.Text));
        }

        [Fact]
        public void CountryWithoutNameFailsWithTheResourceMessage()
        {
            var country = new Country { Code = "IN" };
            var results = new List<ValidationResult>();
            var valid = Validator.TryValidateObject(country, new ValidationContext(country), results, true);

            Assert.False(valid);
            Assert.Equal(ErrorMessages.COUNTRY_NAME_REQUIRED, Assert.Single(results).ErrorMessage);
            Assert.False(string.IsNullOrEmpty(ErrorMessages.COUNTRY_NAME_REQUIRED));
        }
    }
}
