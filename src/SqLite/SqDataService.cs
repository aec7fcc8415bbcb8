/*
 * Opens and caches SQLite connections by database name, with each database file kept in
 * Application.persistentDataPath. Before opening, GetDbPath copies the database out of the Android
 * package assets when the file is missing or an override is requested. That copy happens at most
 * once per name for the life of the service. Connections stay cached until Close, which OnDestroy
 * also calls.
 */
using SQLite4Unity3d;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Altevel;
using UnityEngine;

namespace SqLite {
    [SingletonPrefab("[Resource]SqDataService")]
    public class SqDataService : Singleton<SqDataService> {
        private Dictionary<string, SQLiteConnection> connections = new Dictionary<string, SQLiteConnection>();
        /// <summary>
        /// Names already copied in this session; a later request with the override flag does not
        /// copy again.
        /// </summary>
        private List<string> owerridedDb = new List<string>();

        protected override void OnDestroy() {
            base.OnDestroy();
            Close();
        }
        public void Close() {
            foreach (var connection in connections.Values) {
                connection.Close();
            }
            connections.Clear();
        }

        public SQLiteConnection GetConnection(string dbName, bool owerrideExistingDbOnBuild) {

            // The path is resolved, and any copy is made, even when a cached connection is
            // returned afterwards.
            string dbPath = GetDbPath(dbName,owerrideExistingDbOnBuild);
            if (connections.ContainsKey(dbName)) {
                SQLiteConnection oldconnection = connections[dbName];
                // A zero handle marks a closed connection, which is dropped from the cache and
                // reopened.
                if (oldconnection.Handle != IntPtr.Zero) {
                    return oldconnection;
                }
                else {
                    connections.Remove(dbName);
                }
            }
            SQLiteConnection connection = new SQLiteConnection(dbPath, SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite);
            connections.Add(dbName, connection);
            return connection;
        }
        private string GetDbPath(string dbName,bool owerrideExistingDbOnBuild) {
            string dbPath = string.Format(@"{0}/{1}", Application.persistentDataPath, dbName);
            if (!File.Exists(dbPath) || owerrideExistingDbOnBuild) {
                if (!owerridedDb.Contains(dbName)) {
                    owerridedDb.Add(dbName);
                    Logger.Log("Database not in Persistent path");
                    // A jar:file URL with !/assets/ reads a file packed inside the APK, which File
                    // APIs cannot reach.
                    var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + dbName);
                    // Blocks the calling thread, polling every 10 ms, until the load finishes.
                    while (!loadDb.isDone) {
                        Thread.Sleep(10);
                    }
                    // A failed load leaves the file as it was.
                    if (string.IsNullOrEmpty(loadDb.error)) {
                        File.WriteAllBytes(dbPath, loadDb.bytes);
                        Logger.Log("Database written");
                    }
                    else {
                        Logger.LogError(loadDb.error);
                    }
                    loadDb.Dispose();
                }
            }
            return dbPath;
        }
    }

}
