/*
 * Checks common helpers without a database: turning enums and item lists into MVC select items,
 * reading the pass key from configuration, and the data-annotation checks on several models.
 * Validation goes through one helper that returns only the error messages, so each case compares
 * against the exact message constants. The pass-key case runs in a separate application domain so
 * that its empty configuration file is read only there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.BusinessObjects.Enums;
using Selsaza.CollegeManagement.Common;
using Xunit;

namespace Selsaza.CollegeManagement.Tests
{
    public class CommonTests
    {
        [Fact]
        public void ToSelectListNamesEveryValueAndSelectsTheGivenOne()
        {
            // Called on one enum value, the result lists every member with its numeric value as
            // text. Only the member it was called on is selected, for example Student with "1"
            // first and SuperAdmin with "7" last.
            var items = UserType.Teacher.ToSelectList().ToList();

            Assert.Equal(7, items.Count);
            Assert.Equal("Student", items[0].Text);
            Assert.Equal("1", items[0].Value);
            Assert.Equal("SuperAdmin", items[6].Text);
            Assert.Equal("7", items[6].Value);
            Assert.Equal(new[] { "Teacher" }, items.Where(i => i.Selected).Select(i => i.Text));

            // The list overload keeps each input item's Selected flag, so Nepal stays the single
            // selected entry.
            var countries = new List<SelectListItem> { new SelectListItem { Text = "India", Value = "1" }, new SelectListItem { Text = "Nepal", Value = "3", Selected = true } };
            Assert.Equal(new[] { "Nepal" }, countries.ToSelectList().Where(i => i.Selected).Select(i => i.Text));
        }

        [Fact]
        public void AMissingPassKeySettingFailsInsteadOfFallingBackToABuiltInKey()
        {
            var config = Path.GetTempFileName();
            // An empty configuration element gives the new domain no appSettings at all.
            File.WriteAllText(config, "<configuration />");
            // ApplicationBase is the current base directory so the test assembly and its
            // references load in the new domain.
            var domain = AppDomain.CreateDomain("NoPassKey", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // DoCallBack runs the static method inside the other domain, and the exception
                // from its configuration read surfaces here.
                Assert.Throws<ConfigurationErrorsException>(() => domain.DoCallBack(ReadPassKey));
            }
            finally
            {
                // Cleanup sits in finally, so a failed assertion still unloads the domain and
                // removes the temporary file.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        /// <summary>
        /// Static, so the callback carries no instance of this test class into the other domain.
        /// </summary>
        static void ReadPassKey()
        {
            AppVariables.PassKey();
        }

        [Fact]
        public void NumberRangesOfItemSubjectAndLoginValidate()
        {
            // Each pair sits on either side of a bound: quantity 1000 passes and 0 fails, credits
            // 4 pass and 46 fail, attempts 10 pass and 11 fail.
            Assert.Empty(Validate(new Item { ItemName = "Chalk", ItemCode = "CH", Quantity = 1000 }));
            Assert.Equal(new[] { ErrorMessages.ITEM_QUANTITY_MINLENGTH }, Validate(new Item { ItemName = "Chalk", ItemCode = "CH", Quantity = 0 }));
            Assert.Empty(Validate(new Subject { SubjectName = "Physics", SubjectCode = "PH", Credits = 4 }));
            Assert.Equal(new[] { ErrorMessages.SUBJECT_CREDITS_MAX_LENGTH }, Validate(new Subject { SubjectName = "Physics", SubjectCode = "PH", Credits = 46 }));
            // The same login object is reused, so the attempt count is the only change between the
            // two checks.
            var login = new Login { LastLoginIp = "127.0.0.1", LastLoginAttemptIp = "127.0.0.1", AttemptsCount = 10 };
            Assert.Empty(Validate(login));
            login.AttemptsCount = 11;
            Assert.Equal(new[] { ErrorMessages.LOGIN_ATTEMPTCOUNT_MINLENGTH }, Validate(login));
        }

        static IEnumerable<string> Validate(object model)
        {
            var results = new List<ValidationResult>();
            // Passing true checks every property attribute, not just Required, so range errors are
            // reported too.
            Validator.TryValidateObject(model, new ValidationContext(model), results, true);
            return results.Select(r => r.ErrorMessage);
        }

        [Fact]
        public void CountryWithoutNameFailsWithTheResourceMessage()
        {
            var country = new Country { Code = "IN" };
            var results = new List<ValidationResult>();
            // Only the code is set, so the missing name is the single failure.
            var valid = Validator.TryValidateObject(country, new ValidationContext(country), results, true);

            Assert.False(valid);
            Assert.Equal(ErrorMessages.COUNTRY_NAME_REQUIRED, Assert.Single(results).ErrorMessage);
            // An empty message would still compare equal to itself above, so this check makes sure
            // the expected text has content.
            Assert.False(string.IsNullOrEmpty(ErrorMessages.COUNTRY_NAME_REQUIRED));
        }
    }
}
