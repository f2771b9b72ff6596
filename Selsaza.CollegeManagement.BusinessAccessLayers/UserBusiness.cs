/*
 * Takes user ids in encrypted text form, turns them back into an int and passes them to
 * UserDataAccess; listing with criteria and status changes are forwarded as is. SelectBy(int) and
 * the parameterless SelectAll are not overridden and throw.
 */
using System;
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.DataAccessLayers;
using Selsaza.CollegeManagement.Common;
using System.Globalization;

namespace Selsaza.CollegeManagement.BusinessAccessLayers
{
    public class UserBusiness : Business<Users, Int32>
    {
        public UserBusiness()
            : this(new UserDataAccess())
        {

        }
        private readonly UserDataAccess _userDataAccess;

        public UserBusiness(UserDataAccess userDataAccess)
        {
            _userDataAccess = userDataAccess;
        }

        public PagedCollectionResult<Users> SelectAll(SearchCriteria searchCriteria)
        {
            return _userDataAccess.SelectAll(searchCriteria);
        }

        public Result<Int32> UpdateUserStatus(Users model)
        {
            return _userDataAccess.UpdateUserStatus(model);
        }

        public override Result<int> Update(Users data)
        {
            // Turns each "||" back into "/" before decrypting, so "ab||cd" becomes "ab/cd"; a null
            // EncryptedUserId throws here, and the caller's object is changed in place.
            data.EncryptedUserId = data.EncryptedUserId.Replace("||", "/");


            int intUserId = 0;
            // If the decrypted text is not an integer, TryParse leaves intUserId at 0, and the
            // update then targets UserId 0 instead of failing.
            Int32.TryParse(CommonLogic.Decrypt(data.EncryptedUserId), NumberStyles.Number,
                                        CultureInfo.InvariantCulture, out intUserId);
            data.UserId = intUserId;
            return _userDataAccess.Update(data);
        }

        public Result<Users> SelectBy(string key)
        {
            key = key.Replace("||", "/");
            int intUserId = 0;
            Int32.TryParse(CommonLogic.Decrypt(key), NumberStyles.Number,
                                        CultureInfo.InvariantCulture, out intUserId);
            return _userDataAccess.SelectBy(intUserId);
        }
    }
}
