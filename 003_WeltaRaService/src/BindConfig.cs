/*
 * Registers the TinyMapper pairs the services convert with: Asset and User in both directions plus
 * their list forms, and Advert in both directions without a list binding. AssetService's Map
 * calls, including List<Asset> to List<AssetModel>, use these pairs.
 */
using System.Collections.Generic;
using Nelibur.ObjectMapper;

using WeltaRa.Entity;
using WeltaRa.Model;
namespace WeltaRa.Service
{
    public class BindConfig
    {
        /// <summary>
        /// 初始化构造绑定映射
        /// </summary>
        public static void Init()
        {
            TinyMapper.Bind<Asset, AssetModel>();
            TinyMapper.Bind<AssetModel, Asset>();
            TinyMapper.Bind<List<Asset>, List<AssetModel>>();

            TinyMapper.Bind<User, UserModel>();
            TinyMapper.Bind<UserModel, User>();
            TinyMapper.Bind<List<User>, List<UserModel>>();

            TinyMapper.Bind<Advert, AdvertModel>();
            TinyMapper.Bind<AdvertModel, Advert>();
        }


    }
}
