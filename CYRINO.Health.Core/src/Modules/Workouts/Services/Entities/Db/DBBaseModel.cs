/*
 * Base row that stores a network model as JSON text in NetData, under a random GUID Key and a
 * UserLogin. SetNetModel serializes the object and caches it. GetNetModel deserializes NetData on
 * first use and returns the cached copy after that.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db
{
    public class DBBaseModel<T> where T:class
    {
        [PrimaryKey]
        public string Key { get; set; }
        /// <summary>
        /// The cache is a field, not a property, so only NetData is written to the table.
        /// </summary>
        private T _netModel = null;

        public DBBaseModel()
        {
            Key = Guid.NewGuid().ToString();
        }

        public T GetNetModel()
        {
            
            // Once an object is cached, later direct assignments to NetData are not seen here. Use
            // SetNetModel to change both together.
            if(_netModel == null && NetData != null)
            {
                _netModel = JsonConvert.DeserializeObject<T>(NetData);
            }
            return _netModel;
        }

        public void SetNetModel(T data)
        {
            _netModel = data;
            this.NetData = JsonConvert.SerializeObject(data);
        }


        public string NetData { get; set; }

        public string UserLogin { get; set; }
    }
}
