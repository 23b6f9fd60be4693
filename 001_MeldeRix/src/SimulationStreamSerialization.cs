/*
 * Frames simulation-stream calls as records. Each record is a 4-byte length in machine byte order
 * followed by that many bytes. A call is written by WriteMethod (name, parameter count, one
 * assembly-qualified type name per parameter) and then WriteParameters (a null flag plus an
 * optional binary-formatted payload per argument). It is read back in the same order: GetMethod
 * resolves the method by reflection, and GetParameters rebuilds the arguments using the parameter
 * count of that method. Deserialization goes through a binder that refuses any type outside a
 * fixed set of argument types.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MeldeRix
{
    internal class SimulationStreamSerialization
    {
        /// <summary>
        /// The constructor is private because the class only holds static helpers and is never
        /// instantiated.
        /// </summary>
        private SimulationStreamSerialization()
        {
        }

        /// <summary>
        /// Write methods to simulation stream
        /// </summary>
        /// <param name="stream"> Simulationstream</param>
        /// <param name="method">Method to serialize</param>
        internal static void WriteMethod(Stream stream, MethodBase method)
        {
            // The name is ASCII-encoded, so any non-ASCII character is written as '?' and the
            // method will not be found later.
            var methodSerialization = Encoding.ASCII.GetBytes(method.Name);
            SimulationStreamSerialization.Append(stream, methodSerialization, 0, methodSerialization.Length);
            var parameters = method.GetParameters();
            //first write the number of parameters
            byte[] amountOfParams = BitConverter.GetBytes(parameters.Length);
            // The count is stored as its own record. Example: Foo(int, string) gives the records
            // "Foo", the number 2 (4 bytes of data behind a 4-byte prefix), and then two type
            // names.
            SimulationStreamSerialization.Append(stream, amountOfParams, 0, amountOfParams.Length);
            //then write the type of all parameters
            for (int i = 0; i < parameters.Length; i++)
            {
                ParameterInfo parameterInfo = parameters[i];
                // The assembly-qualified name lets Type.GetType resolve the type later even when
                // it lives in another assembly.
                var typeSerialization = Encoding.ASCII.GetBytes(parameterInfo.ParameterType.AssemblyQualifiedName);
                SimulationStreamSerialization.Append(stream, typeSerialization, 0, typeSerialization.Length);
            }
        }

        /// <summary>
        /// Get method from simulation stream
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="stream">SimStream</param>
        /// <returns>MethodInfo</returns>
        internal static MethodInfo GetMethod(Type type, Stream stream)
        {
            //first get the name of the method
            var name = SimulationStreamSerialization.Read(stream);
            // A null name means the stream ended before a complete record, which the caller sees
            // as no further method.
            if (name == null)
                return null;
            string methodName = Encoding.ASCII.GetString(name);
            //get the number of parameters
            var numberOfParameters = SimulationStreamSerialization.Read(stream);
            // If the count record is cut off, Read returns null and ToInt32 throws
            // ArgumentNullException.
            int paramCount = BitConverter.ToInt32(numberOfParameters, 0);
            //then get a list of all types
            Type[] parameterTypes = new Type[paramCount];
            for (int i = 0; i < paramCount; i++)
            {
                var bytes = SimulationStreamSerialization.Read(stream);
                // Type.GetType returns null for a name it cannot resolve, and a null entry makes
                // type.GetMethod throw ArgumentNullException.
                Type parameterType = Type.GetType(Encoding.ASCII.GetString(bytes));
                parameterTypes[i] = parameterType;
            }

            // Only a public method whose parameter types match exactly is returned; otherwise the
            // exception below is thrown.
            var method = type.GetMethod(methodName, parameterTypes);
            if (method == null)
                throw new InvalidDataException("Method with " + methodName + " was not found!");

            return method;
        }

        /// <summary>
        /// Write params to simstream
        /// </summary>
        /// <param name="stream">Simstream</param>
        /// <param name="params">Params</param>
        internal static void WriteParameters(Stream stream, object[] @params)
        {
            // Each argument becomes one flag record, plus one payload record when the argument is
            // not null. A bool flag is 1 byte, so each flag record is 5 bytes.
            for (int i = 0; i < @params.Length; i++)
            {
                if (@params[i] == null)
                {
                    byte[] isNull = BitConverter.GetBytes(false);
                    SimulationStreamSerialization.Append(stream, isNull, 0, isNull.Length);
                }
                else
                {
                    byte[] notNull = BitConverter.GetBytes(true);
                    SimulationStreamSerialization.Append(stream, notNull, 0, notNull.Length);
                    MemoryStream memoryStream = new MemoryStream();
                    new BinaryFormatter().Serialize(memoryStream, @params[i]);
                    // GetBuffer can be longer than the written data, so the length is limited to
                    // memoryStream.Length, which also avoids copying.
                    SimulationStreamSerialization.Append(stream, memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                }
            }
        }

        /// <summary>
        /// Get params.
        /// </summary>
        /// <param name="stream">Stream</param>
        /// <param name="method">Method</param>
        /// <returns>Parameters</returns>
        internal static object[] GetParameters(Stream stream, MethodInfo method)
        {
            // The argument count comes from the method rather than the stream, so the stream must
            // have been written with exactly that many arguments.
            object[] parameters = new object[method.GetParameters().Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                byte[] isNull = SimulationStreamSerialization.Read(stream);
                // A false flag means no payload record follows, so the argument stays null and
                // nothing more is read for it.
                if (BitConverter.ToBoolean(isNull,0))
                {
                    byte[] serializedObject = Read(stream);
                    MemoryStream binaryStream = new MemoryStream(serializedObject);
                    // The binder rejects disallowed types while the payload is being deserialized.
                    object objectOfSerializedData = new BinaryFormatter { Binder = new ArgumentTypeBinder() }.Deserialize(binaryStream);
                    parameters[i] = objectOfSerializedData;
                }
                else
                    parameters[i] = null;
            }
            return parameters;
        }

        internal static void Append(Stream stream, byte[] dataRepresentation, int offset, int length)
        {
            // Only the requested slice is written, and its length is stored in front of it.
            byte[] lengthInformation = BitConverter.GetBytes(length);
            stream.Write(lengthInformation, 0, lengthInformation.Length);
            stream.Write(dataRepresentation, offset, length);
        }

        internal static void Append(Stream stream, byte[] dataRepresentation)
        {
            SimulationStreamSerialization.Append(stream, dataRepresentation, 0, dataRepresentation.Length);
        }

        /// <summary>
        /// Returns null when the stream ends inside the length prefix or the payload. Example:
        /// three bytes and then end of stream gives null. A zero length returns an empty array, and
        /// a negative length throws OverflowException when the buffer is allocated.
        /// </summary>
        internal static byte[] Read(Stream stream)
        {
            byte[] readLength = new byte[4];
            int readInCurrentIteration = stream.Read(readLength, 0, readLength.Length);
            int bytesRead = readInCurrentIteration;
            while (bytesRead != readLength.Length)
            {
                // A zero-byte read is taken as end of stream, because a partial read is otherwise
                // retried until the buffer is full.
                if (readInCurrentIteration == 0)
                    return null;

                readInCurrentIteration = stream.Read(readLength, bytesRead, readLength.Length - bytesRead);
                bytesRead += readInCurrentIteration;
            }
            byte[] readBuffer = new byte[BitConverter.ToInt32(readLength, 0)];
            readInCurrentIteration = stream.Read(readBuffer, 0, readBuffer.Length);
            bytesRead = readInCurrentIteration;
            while (bytesRead != readBuffer.Length)
            {
                if (readInCurrentIteration == 0)
                    return null;

                readInCurrentIteration = stream.Read(readBuffer, bytesRead, readBuffer.Length - bytesRead);
                bytesRead += readInCurrentIteration;
            }
            return readBuffer;
        }

        /// <summary>
        /// Refuses every type that a stream call's arguments cannot hold: only this library's types, OpenTK's
        /// matrices, colors, primitives and strings, and the generic collections and arrays of these are built.
        /// </summary>
        private class ArgumentTypeBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing true makes an unresolvable type throw instead of returning null.
                Type type = Type.GetType(Assembly.CreateQualifiedName(assemblyName, typeName), true);
                if (!IsArgumentType(type))
                    throw new SerializationException("Type " + typeName + " cannot be an argument of a simulation stream call!");
                return type;
            }

            private static bool IsArgumentType(Type type)
            {
                // Arrays are judged by their element type, so int[][] reduces to int and passes.
                if (type.IsArray)
                    return IsArgumentType(type.GetElementType());
                // Generic collection types pass only if every type argument passes. List<string>
                // is accepted, while Dictionary<string, object> is refused because object is in
                // none of the allowed groups.
                if (type.IsGenericType && type.Namespace == "System.Collections.Generic")
                    return type.GetGenericArguments().All(IsArgumentType);
                // IsPrimitive excludes decimal, so a decimal argument is refused even though int,
                // float and bool are accepted.
                return type.IsPrimitive || type == typeof(string) || type == typeof(System.Drawing.Color)
                    || type.Assembly == typeof(OpenTK.Matrix4).Assembly || type.Assembly == typeof(SimulationStreamSerialization).Assembly;
            }
        }
    }
}
