/*
 * Exercises DbWorker against real SQLite files in a temporary directory for each test. It checks
 * that writes read back through a second worker and that four kinds of write wait on a transaction
 * held open on another thread. It also covers the retry rule for busy and locked errors and the
 * versioned update chain. The Held row lets a test freeze an insert partway through its
 * transaction by blocking in its Name getter. Step and FailingStep run through
 * UpdateBase.ExecuteUpdateBase to show which versions run and what a failure undoes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.DbUpdate;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Services;
using MvvmCross.Platform;
using SQLite;
using SQLiteNetExtensions.Attributes;
using Xunit;

namespace Core.Tests
{
    public class DbTests : IDisposable
    {
        public class Owner
        {
            [PrimaryKey] public int Id { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Cascading all operations makes the with-children calls write and read Items as well.
            /// </summary>
            [OneToMany(CascadeOperations = CascadeOperation.All)] public List<Item> Items { get; set; }
        }

        public class Item
        {
            [PrimaryKey, AutoIncrement] public int Id { get; set; }
            [ForeignKey(typeof(Owner))] public int OwnerId { get; set; }
            public string Name { get; set; }
        }

        /// <summary>A row whose name is read while its insert runs: the test holds it there, inside the transaction.</summary>
        public class Held
        {
            /// <summary>
            /// Inside is set once the getter is reached, and Release keeps the getter blocked until
            /// the test lets go. Both are static and shared by every Held.
            /// </summary>
            public static readonly ManualResetEventSlim Inside = new ManualResetEventSlim(), Release = new ManualResetEventSlim();
            [PrimaryKey] public int Id { get; set; }
            public string Name { get { Inside.Set(); Release.Wait(); return "held"; } set { } }
        }

        /// <summary>
        /// Logs its version only when ExecuteUpdateBase lets the action run.
        /// </summary>
        class Step : UpdateBase
        {
            private readonly int _version;
            private readonly List<int> _log;
            public Step(int version, List<int> log) { _version = version; _log = log; }
            public override int Version() => _version;
            public override void ExecuteUpdate(SQLiteConnection connection) => ExecuteUpdateBase(connection, c => _log.Add(_version));
        }

        class FailingStep : UpdateBase
        {
            public override int Version() => 50;
            /// <summary>
            /// Drops Leftover and then throws, so Leftover survives only if the drop is undone.
            /// </summary>
            public override void ExecuteUpdate(SQLiteConnection connection) => ExecuteUpdateBase(connection, c =>
            {
                c.Execute("DROP TABLE Leftover");
                throw new InvalidOperationException("step failed");
            });
        }

        /// <summary>
        /// Each test instance gets a new directory, which Dispose removes along with its files.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("core-tests").FullName;

        private string DbFile(string name) => Path.Combine(_dir, name);

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void DbWorkerWritesToAFileAndReadsBackWithChildren()
        {
            var db = new DbWorker(DbFile("a.sqlite"));
            db.CreateTable<Owner>();
            db.CreateTable<Item>();
            db.InsertOrReplaceWithChildren(new Owner { Id = 1, Name = "o", Items = new List<Item> { new Item { Name = "x" }, new Item { Name = "y" } } });
            db.CreateTransaction().Insert(new Owner { Id = 2, Name = "t" }).Commit();

            // A second worker on the same file sees both rows, so the writes reached the file.
            var reopened = new DbWorker(DbFile("a.sqlite"));
            Assert.Equal(new[] { "x", "y" }, reopened.GetWithChildren<Owner>(1).Items.Select(i => i.Name).OrderBy(n => n));
            Assert.Equal("t", reopened.Find<Owner>(2).Name);

            // A delete through one worker shows up in the other.
            db.DeleteAll<Owner>(o => o.Id == 2);
            Assert.Null(reopened.Find<Owner>(2));
        }

        [Fact]
        public void DbWorkerWritesWaitForATransactionOpenOnAnotherThread()
        {
            var db = new DbWorker(DbFile("d.sqlite"));
            db.CreateTable<Held>();
            db.CreateTable<Item>();
            db.CreateTable<Owner>();
            var transaction = Task.Run(() => db.CreateTransaction().Insert(new Held { Id = 1 }).Commit());
            // Waits until the insert is inside the transaction, blocked in Held.Name.
            Held.Inside.Wait();

            var writes = new[]
            {
                Task.Run(() => db.InsertOrReplaceAll(new[] { new Item { Name = "x" } })),
                Task.Run(() => db.InsertOrReplaceWithChildren(new Owner { Id = 1, Items = new List<Item> { new Item { Name = "y" } } })),
                Task.Run(() => db.InsertOrReplaceAllWithChildren(new[] { new Owner { Id = 2 } })),
                Task.Run(() => db.UpdateWithChildren(new Owner { Id = 3 })),
            };
            // None of the four writes may finish within 300 ms while the transaction is open.
            Assert.False(Task.WhenAny(writes).Wait(300));
            Held.Release.Set();
            // After the release, every write and the transaction complete.
            Task.WaitAll(writes.Append(transaction).ToArray());

            Assert.False(db.Connection.IsInTransaction);
            Assert.Equal(1, db.Count<Held>(h => true));
            // Two items, x written alone and y as Owner 1's child. Two owners, ids 1 and 2,
            // because updating the absent Owner 3 adds no row.
            Assert.Equal(2, db.Count<Item>(i => true));
            Assert.Equal(2, db.Count<Owner>(o => true));
        }

        [Fact]
        public void DbWorkerRetriesBusyAndLockedOnly()
        {
            var db = new DbWorker(DbFile("b.sqlite"));
            var calls = 0;
            // Busy twice, then success: three calls in all.
            db.ExecWithRetries(() => { if (++calls < 3) throw SQLiteException.New(SQLite3.Result.Busy, "busy"); });
            Assert.Equal(3, calls);

            calls = 0;
            // Locked with one retry allowed: the first try and one retry, then the exception comes
            // out.
            Assert.Throws<SQLiteException>(() => db.ExecWithRetries(() => { calls++; throw SQLiteException.New(SQLite3.Result.Locked, "locked"); }, 1));
            Assert.Equal(2, calls);

            calls = 0;
            // A constraint error is not retried.
            Assert.Throws<SQLiteException>(() => db.ExecWithRetries(() => { calls++; throw SQLiteException.New(SQLite3.Result.Constraint, "constraint"); }));
            Assert.Equal(1, calls);
        }

        [Fact]
        public void VersionUpdateRunsEachStepOnceInVersionOrder()
        {
            Mvx.RegisterType<IUpdater, Updater>();
            var db = new DbWorker(DbFile("c.sqlite"));
            db.CreateTable<DBSetting>();
            // A sync stamp above the minimum and a stray table let the test see what the first
            // update does.
            db.InsertOrReplace(new DBSetting(DBSetting.Setting.LastUpdatedTime, new DateTime(2020, 1, 1)));
            db.Execute("CREATE TABLE Leftover (Id INTEGER)");

            DbVersionUpdater.RunVersionUpdate(db);

            // Update33 rebuilt the tables: settings kept, their sync stamps reset, the rest dropped.
            Assert.Equal("33", db.Find<DBVersion>(v => true).Version);
            Assert.Empty(db.GetTableInfo("Leftover"));
            Assert.Equal(DateTime.MinValue, db.Find<DBSetting>(nameof(DBSetting.Setting.LastUpdatedTime)).GetDateTime());

            // A second run at version 33 changes nothing, so the newly made Leftover stays.
            db.Execute("CREATE TABLE Leftover (Id INTEGER)");
            DbVersionUpdater.RunVersionUpdate(db);
            Assert.NotEmpty(db.GetTableInfo("Leftover"));

            var log = new List<int>();
            // Versions 40, 35 and 40: the first 40 runs and raises the version. 35 is below it and
            // the second 40 equals it, so neither of those runs.
            foreach (var step in new[] { new Step(40, log), new Step(35, log), new Step(40, log) })
            {
                step.ExecuteUpdate(db.Connection);
            }
            Assert.Equal(new[] { 40 }, log);

            // A failing step is rolled back: its change is undone and the version stays.
            Assert.Throws<InvalidOperationException>(() => new FailingStep().ExecuteUpdate(db.Connection));
            // Leftover is back and the version is still 40, not the failing step's 50.
            Assert.NotEmpty(db.GetTableInfo("Leftover"));
            Assert.Equal("40", db.Find<DBVersion>(v => true).Version);
        }
    }
}
