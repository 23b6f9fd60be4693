/*
 * Writes ISimulationStream calls with SimulationStreamSerialization and reads them back, and
 * checks which lines WelrivikDataStreamAtfLogger writes. Each call is a method record followed by
 * its parameters; reading resolves the record to an exact overload of the interface and gives null
 * at the end of the stream. ArgumentTypes walks every type reachable from the interface's
 * parameters, so EveryArgumentTypeTravels can push one instance of each through the framing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

namespace MeldeRix.Tests
{
    /// <summary>
    /// The .apilog framing of ISimulationStream calls and the session's text log.
    /// </summary>
    public class ApilogTests
    {
        /// <summary>
        /// Picks the overload with exactly these parameter types, so the two AddPostedMove and the
        /// two SetView overloads are told apart.
        /// </summary>
        private static MethodInfo Method(string name, params Type[] types)
        {
            return typeof(ISimulationStream).GetMethod(name, types);
        }

        /// <summary>
        /// A known name with parameter types that no ISimulationStream method has.
        /// </summary>
        private static void AddStock(string mesh) { }

        [Fact]
        public void ReadsBackTheWrittenCalls()
        {
            var segments = typeof(List<MachineMoveSegment>);
            // Overload pairs, null arguments and a List<int> check that each record names the
            // exact overload and that the arguments compare equal after the round trip.
            var calls = new[]
            {
                Tuple.Create(Method("AddStock", typeof(int), typeof(Meshf), typeof(Color)), new object[] { 3, null, Color.Red }),
                Tuple.Create(Method("AddPostedMove", segments, typeof(MoveFlags)), new object[] { null, MoveFlags.InspectionMove }),
                Tuple.Create(Method("AddPostedMove", segments, typeof(int)), new object[] { null, 7 }),
                Tuple.Create(Method("SetView", typeof(Vectorf), typeof(Vectorf), typeof(Vectorf), typeof(ColorGradient)), new object[4]),
                Tuple.Create(Method("SetView", typeof(Vectorf), typeof(Vectorf), typeof(Vectorf), typeof(float), typeof(ColorGradient)), new object[] { null, null, null, 2.5f, null }),
                Tuple.Create(Method("SetBlockDrillToolsActive", typeof(List<int>)), new object[] { new List<int> { 1, 2 } }),
                Tuple.Create(Method("EndSession", typeof(string)), new object[] { "run.apilog" }),
            };
            var stream = new MemoryStream();
            foreach (var call in calls)
            {
                SimulationStreamSerialization.WriteMethod(stream, call.Item1);
                SimulationStreamSerialization.WriteParameters(stream, call.Item2);
            }

            // Rewinds to read the records in the order they were written.
            stream.Position = 0;
            foreach (var call in calls)
            {
                var method = SimulationStreamSerialization.GetMethod(typeof(ISimulationStream), stream);
                Assert.Equal(call.Item1, method);
                Assert.Equal(call.Item2, SimulationStreamSerialization.GetParameters(stream, method));
            }
            // Past the last record GetMethod gives null, the condition that ends the read loop in
            // StandaloneStartup.Launch.
            Assert.Null(SimulationStreamSerialization.GetMethod(typeof(ISimulationStream), stream));
        }

        [Theory]
        [InlineData(typeof(object), "ToString")]
        [InlineData(typeof(ApilogTests), "AddStock")]
        public void UnknownMethodThrows(Type type, string name)
        {
            var stream = new MemoryStream();
            SimulationStreamSerialization.WriteMethod(stream, type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static));
            stream.Position = 0;

            // The private static AddStock shares a name with an ISimulationStream method but not
            // its parameters; like object.ToString it must be refused with InvalidDataException,
            // so reading matches on more than the name.
            Assert.Throws<InvalidDataException>(() => SimulationStreamSerialization.GetMethod(typeof(ISimulationStream), stream));
        }

        /// <summary>
        /// Every type that a call's arguments can hold: parameter types, their generic arguments,
        /// element types and the types of their fields.
        /// </summary>
        private static IEnumerable<Type> ArgumentTypes()
        {
            // seen stops cycles between types that hold each other and is also the result; every
            // popped type is added to it.
            var seen = new HashSet<Type>();
            var open = new Stack<Type>(typeof(ISimulationStream).GetMethods().SelectMany(m => m.GetParameters()).Select(p => p.ParameterType));
            while (open.Count > 0)
            {
                var type = open.Pop();
                if (!seen.Add(type))
                    continue;
                // Generic arguments and array element types are pushed, so
                // List<MachineMoveSegment> leads on to MachineMoveSegment.
                foreach (var inner in type.GetGenericArguments().Concat(type.HasElementType ? new[] { type.GetElementType() } : new Type[0]))
                    open.Push(inner);
                // Fields are collected only for types of ISimulationStream's own assembly, walking
                // base classes one at a time with DeclaredOnly because GetFields does not return
                // private fields declared on a base class; other types such as List or Color are
                // not opened, and [NonSerialized] fields are skipped.
                for (var t = type; t != null && t.Assembly == typeof(ISimulationStream).Assembly; t = t.BaseType)
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsNotSerialized)
                            open.Push(field.FieldType);
            }
            return seen;
        }

        [Fact]
        public void EveryArgumentTypeTravels()
        {
            foreach (var type in ArgumentTypes())
            {
                // string has no parameterless constructor, so it gets an empty string; any other
                // type without one is created by GetUninitializedObject, which runs no constructor
                // and leaves its fields zero or null.
                var instance = type == typeof(string) ? "" : type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : FormatterServices.GetUninitializedObject(type);
                var stream = new MemoryStream();
                SimulationStreamSerialization.WriteParameters(stream, new[] { instance });
                stream.Position = 0;

                // DebugLog only makes GetParameters read one argument; the value comes back as the
                // written instance's own type, not converted to the string parameter.
                Assert.IsType(type, SimulationStreamSerialization.GetParameters(stream, Method("DebugLog", typeof(string)))[0]);
            }
        }

        [Fact]
        public void LoggerWritesItsChoiceOfEachCall()
        {
            var writer = new StringWriter();
            var logger = new WelrivikDataStreamAtfLogger(writer);
            logger.StartSession(Unit.Inch, new UbvsStartupInfo());
            logger.AddStock(1, new Meshf(), Color.Red);
            logger.AddFixture(8, new Meshf(), Color.Blue);
            logger.SetTolerances(1f, 2f, "message", true);
            logger.SetProgressInfo(new ProgressInfo());
            logger.SetView(null, null, null, null);
            logger.SetView(null, null, null, 3f, null);
            logger.EnableDebugPlayMode(true);
            logger.SetSpindleAxisGroups(null);
            logger.SetArmOrTurretAxisGroups(null);
            logger.SetTool(null, null, 4f);
            logger.EndSession("run.apilog");

            // The logger writes only some calls. EnableDebugPlayMode and the two axis-group calls
            // leave no line, ids are written by name, and some arguments are dropped, such as
            // AddFixture's colour and SetTolerances' message and flag. Null arguments print as
            // nothing, and the final empty element comes from the trailing newline.
            Assert.Equal(new[] { "StartSession()", "AddStock(RIGHT_STOCK, MeldeRix.Meshf, Color [Red])", "AddFixture(MILL_FIXTURE, MeldeRix.Meshf)",
                "SetTolerances(1, 2)", "SetProgressInfo()", "SetView()", "SetView()", "SetTool(, , 4)", "EndSession()", "" },
                writer.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None));
            // EndSession disposes the writer, so any later write throws.
            Assert.Throws<ObjectDisposedException>(() => writer.Write('x'));
        }
    }
}
