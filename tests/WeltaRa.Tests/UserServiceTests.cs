/*
 * Tests UserService end to end: users are added, looked up by Uid string or numeric Id, listed,
 * renamed and deleted, a repeated Uid is refused, and lookups of absent users throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaRa.Model;
using WeltaRa.Service;
using Xunit;

namespace WeltaRa.Tests
{
    public class UserServiceTests : DbTest
    {
        private readonly UserService _svc = new UserService();

        [Fact]
        public void Users_are_added_found_listed_edited_and_deleted()
        {
            // AddTime values a minute apart give the three users a distinct order, which the List
            // assertion expects as 10001, 10002, 10003.
            var tom = _svc.Add(new UserModel { Uid = "10001", Name = "Tom", AddTime = DateTime.Now.AddMinutes(-1) });
            var ann = _svc.Add(new UserModel { Uid = "10002", Name = "Ann", AddTime = DateTime.Now });
            var bob = _svc.Add(new UserModel { Uid = "10003", Name = "Bob", AddTime = DateTime.Now.AddMinutes(1) });
            Assert.True(tom.Id > 0);
            Assert.Equal("Ann", _svc.Find("10002").Name);
            Assert.Equal("10001", _svc.Find(tom.Id).Uid);
            Assert.True(_svc.IsExist("10001"));
            Assert.False(_svc.IsExist("99999"));
            Assert.Equal(new[] { "10001", "10002", "10003" }, _svc.List().Select(u => u.Uid));

            ann.Name = "Anna";
            Assert.True(_svc.Edit(ann.Id.ToString(), ann));
            Assert.Equal("Anna", _svc.Find(ann.Id).Name);

            // Deleting the same Id twice gives true then false, and an empty Id list also gives
            // false.
            Assert.True(_svc.Delete(tom.Id));
            Assert.False(_svc.Delete(tom.Id));
            Assert.True(_svc.Delete(new List<string> { ann.Id.ToString(), bob.Id.ToString() }));
            Assert.False(_svc.Delete(new List<string>()));
            Assert.Empty(_svc.List());
        }

        [Fact]
        public void A_second_user_with_the_same_qq_is_refused()
        {
            _svc.Add(new UserModel { Uid = "10001", Name = "Tom" });
            // The duplicate must fail with a plain Exception naming its Uid, leaving one user
            // stored.
            var ex = Assert.Throws<Exception>(() => _svc.Add(new UserModel { Uid = "10001", Name = "Other" }));
            Assert.Contains("10001", ex.Message);
            Assert.Single(_svc.List());
        }

        [Fact]
        public void An_unknown_user_throws()
        {
            // Absent users throw rather than returning null, by either key.
            Assert.Throws<Exception>(() => _svc.Find(42));
            Assert.Throws<Exception>(() => _svc.Find("42"));
        }
    }
}
