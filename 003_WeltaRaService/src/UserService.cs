/*
 * Reads and writes User rows through the shared SqlSugar client and converts between the User
 * entity and UserModel with TinyMapper. Uid holds the QQ number and is used for lookups and for
 * the uniqueness check in Add. The integer Id is the table identity. The single-user lookups throw
 * instead of returning null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nelibur.ObjectMapper;
using WeltaRa.Model;
using WeltaRa.Entity;

namespace WeltaRa.Service
{
    public class UserService
    {
        /// <summary>
        /// Each use goes through AppDbContext.GetInstance() instead of keeping its own client.
        /// </summary>
        public SqlSugar.SqlSugarClient Service
        {
            get
            {
                return AppDbContext.GetInstance();
            }
        }

        /// <summary>
        /// Sorted by AddTime ascending, so the oldest user comes first.
        /// </summary>
        public List<UserModel> List()
        {
            var data = Service.Queryable<User>().OrderBy(a => a.AddTime).ToList();
            if (data == null) return null;
            return TinyMapper.Map<List<UserModel>>(data);
        }

        public bool IsExist(string qq)
        {
            return Service.Queryable<User>().Count(a => a.Uid == qq) > 0;
        }

        public UserModel Find(int id)
        {
            // InSingle looks the row up by primary key.
            var user = Service.Queryable<User>().InSingle(id);
            if (user == null)
            {
                throw new Exception("未知的用户.");
            }
            
            return TinyMapper.Map<UserModel>(user);
        }
        public UserModel Find(string qq)
        {
            var user = Service.Queryable<User>().First(a => a.Uid == qq);
            if (user == null)
            {
                throw new Exception("未知的用户.");
            }

            return TinyMapper.Map<UserModel>(user);
        }
        public UserModel Add(UserModel model)
        {
            if (model == null)
            {
                throw new Exception("未知的用户.");

            }
            // Validation runs before the duplicate check, so an invalid model throws its own Error
            // text.
            if (!model.IsValid())
            {
                throw new Exception(model.Error);

            }
            // Uniqueness is checked with a separate count query before the insert.
            if (Service.Queryable<User>().Count(a => a.Uid == model.Uid) > 0)
            {
                throw new Exception("已存在相同的Qq：" + model.Uid);

            }

            var user = TinyMapper.Map<User>(model);
            // The generated identity is copied back and the model is remapped, so the caller gets
            // the new Id.
            user.Id = Service.Insertable(user).ExecuteReturnIdentity();
            model = TinyMapper.Map<UserModel>(user);
            return model;
        }

        public bool Delete(int id)
        {
            return Service.Deleteable<User>().In(id).ExecuteCommand() > 0;
        }


        public bool Delete(List<string> ids)
        {
            // An empty or null list deletes nothing and returns false.
            if (ids == null || ids.Count == 0) return false;
            foreach (var item in ids)
            {
                // Each id is removed by primary key in its own command. The method returns true
                // even if no row matched.
                Service.Deleteable<User>().In(item).ExecuteCommand();
            }
            return true;
        }

        public bool Edit(string id, UserModel model)
        {
            if (model == null)
            {
                throw new Exception("未知的用户.");
            }
            var user = TinyMapper.Map<User>(model);
            // Returns true only when at least one row was updated.
            return Service.Updateable<User>(user).Where(true).ExecuteCommand() > 0;
        }
    }
}
