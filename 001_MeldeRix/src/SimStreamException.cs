/*
 * Exceptions for the sim stream. The base type writes its message to DebugWin on every
 * construction and keeps a list of stack messages, exposed read-only. SimStreamExceptionErrorCoded
 * adds a SimStreamExceptionErrorCode. Each subclass below it fixes one code, passes an empty
 * message and stores the values that describe the failure in public fields. Every coded subclass
 * has two constructors that differ only in whether an inner exception is kept.
 */
using MeldeRix.Util;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;

namespace MeldeRix
{
    [Serializable]
    public class SimStreamException : Exception
    {
        private List<string> stackMessages;

        /// <summary>
        /// Wraps the list instead of copying it; callers cannot change the messages through the
        /// wrapper.
        /// </summary>
        public ReadOnlyCollection<string> StackMessages
        {
            get
            { return stackMessages.AsReadOnly(); }
        }

        /// <summary>
        /// Copies messageStack into a new list, so later changes to the source sequence are not
        /// seen; a null messageStack makes the List constructor throw ArgumentNullException.
        /// </summary>
        public SimStreamException(string message, IEnumerable<string> messageStack) : base(message)
        {
            DebugWin.WriteLine("SimStreamException: " + Message);
            stackMessages = new List<string>(messageStack);
        }

        /// <summary>
        /// Starts with no stack messages; the inner exception stays reachable through
        /// InnerException.
        /// </summary>
        public SimStreamException(string message, Exception inner) : base(message, inner)
        {
            DebugWin.WriteLine("SimStreamException: " + Message);
            stackMessages = new List<string>();
        }

        public SimStreamException(string message) : base(message)
        {
            DebugWin.WriteLine("SimStreamException: " + Message);
            stackMessages = new List<string>();
        }
    }

    [Serializable]
    public class SimStreamExceptionErrorCoded : SimStreamException
    {
        private SimStreamExceptionErrorCode code;

        /// <summary>
        /// The code is stored after the base constructor has already written the message to
        /// DebugWin.
        /// </summary>
        public SimStreamExceptionErrorCoded(SimStreamExceptionErrorCode errorCode, string message, Exception inner) : base(message, inner)
        {
            code = errorCode;
        }

        public SimStreamExceptionErrorCoded(SimStreamExceptionErrorCode errorCode, string message) : base(message)
        {
            code = errorCode;
        }

        /// <summary>
        /// Returns the code given at construction; the private field is set nowhere else.
        /// </summary>
        public SimStreamExceptionErrorCode ErrorMessageCode
        {
            get
            { return code; }
        }
    }

    [Serializable]
    public class SimStreamExceptionErrorCoded_INVALID_3D_ARC : SimStreamExceptionErrorCoded
    {
        /// <summary>
        /// The arc that was rejected, as given: its centre and its start and end vectors.
        /// </summary>
        public Vectord center;
        public Vectord startVect;
        public Vectord endVect;

        public SimStreamExceptionErrorCoded_INVALID_3D_ARC(Vectord arcCenter, Vectord arcStart, Vectord arcEnd, Exception inner) : base(SimStreamExceptionErrorCode.INVALID_3D_ARC, "", inner)
        {
            center = arcCenter;
            startVect = arcStart;
            endVect = arcEnd;
        }

        public SimStreamExceptionErrorCoded_INVALID_3D_ARC(Vectord arcCenter, Vectord arcStart, Vectord arcEnd) : base(SimStreamExceptionErrorCode.INVALID_3D_ARC, "")
        {
            center = arcCenter;
            startVect = arcStart;
            endVect = arcEnd;
        }
    }

    [Serializable]
    public class SimStreamExceptionErrorCoded_TOOL_DIA_TOO_SMALL : SimStreamExceptionErrorCoded
    {
        /// <summary>
        /// Stored as received; this type always reports the code TOOL_DIA_TOOL_SMALL.
        /// </summary>
        public float toolDiam;
        public float collTol;
        public int opNumber;

        public SimStreamExceptionErrorCoded_TOOL_DIA_TOO_SMALL(float toolDiam, float collTol, int opNumber, Exception inner) : base(SimStreamExceptionErrorCode.TOOL_DIA_TOOL_SMALL, "", inner)
        {
            this.toolDiam = toolDiam;
            this.collTol = collTol;
            this.opNumber = opNumber;
        }

        public SimStreamExceptionErrorCoded_TOOL_DIA_TOO_SMALL(float toolDiam, float collTol, int opNumber) : base(SimStreamExceptionErrorCode.TOOL_DIA_TOOL_SMALL, "")
        {
            this.toolDiam = toolDiam;
            this.collTol = collTol;
            this.opNumber = opNumber;
        }
    }

    [Serializable]
    public class SimStreamExceptionErrorCoded_TOOL_DIA_TOO_SMALL_CHANGED_VALUE : SimStreamExceptionErrorCoded
    {
        public float toolDiam;
        public float collTol;
        public int opNumber;
        /// <summary>
        /// Differs from the TOO_SMALL type by newCollTol and by reporting
        /// TOOL_DIA_TOOL_SMALL_CHANGED_COLLISION_TOL.
        /// </summary>
        public float newCollTol;

        public SimStreamExceptionErrorCoded_TOOL_DIA_TOO_SMALL_CHANGED_VALUE(float toolDiam, float collTol, int opNumber, float newCollTol, Exception inner) : base(SimStreamExceptionErrorCode.TOOL_DIA_TOOL_SMALL_CHANGED_COLLISION_TOL, "", inner)
        {
            this.toolDiam = toolDiam;
            this.collTol = collTol;
            this.opNumber = opNumber;
            this.newCollTol = newCollTol;
        }

        public SimStreamExceptionErrorCoded_TOOL_DIA_TOO_SMALL_CHANGED_VALUE(float toolDiam, float collTol, int opNumber, float newCollTol) : base(SimStreamExceptionErrorCode.TOOL_DIA_TOOL_SMALL_CHANGED_COLLISION_TOL, "")

        {
            this.toolDiam = toolDiam;
            this.collTol = collTol;
            this.opNumber = opNumber;
            this.newCollTol = newCollTol;
        }
    }

    [Serializable]
    public class SimStreamExceptionErrorCoded_ERROR_ON_MOVE : SimStreamExceptionErrorCoded
    {
        /// <summary>
        /// opNo and moveNo identify the failing move; this type reports ERROR_ON_MOVE.
        /// </summary>
        public int opNo;
        public int moveNo;

        public SimStreamExceptionErrorCoded_ERROR_ON_MOVE(int opNo, int moveNo, Exception inner) : base(SimStreamExceptionErrorCode.ERROR_ON_MOVE, "", inner)
        {
            this.opNo = opNo;
            this.moveNo = moveNo;
        }

        public SimStreamExceptionErrorCoded_ERROR_ON_MOVE(int opNo, int moveNo) : base(SimStreamExceptionErrorCode.ERROR_ON_MOVE, "")
        {
            this.opNo = opNo;
            this.moveNo = moveNo;
        }
    }

    [Serializable]
    public class SimStreamExceptionErrorCoded_ERROR_CUT_ON_MOVE : SimStreamExceptionErrorCoded
    {
        /// <summary>
        /// Same fields as the ERROR_ON_MOVE type, but it reports ERROR_CUT_ON_MOVE, so the two can
        /// be told apart by ErrorMessageCode or by type.
        /// </summary>
        public int opNo;
        public int moveNo;

        public SimStreamExceptionErrorCoded_ERROR_CUT_ON_MOVE(int opNo, int moveNo, Exception inner) : base(SimStreamExceptionErrorCode.ERROR_CUT_ON_MOVE, "", inner)
        {
            this.opNo = opNo;
            this.moveNo = moveNo;
        }

        public SimStreamExceptionErrorCoded_ERROR_CUT_ON_MOVE(int opNo, int moveNo) : base(SimStreamExceptionErrorCode.ERROR_CUT_ON_MOVE, "")
        {
            this.opNo = opNo;
            this.moveNo = moveNo;
        }
    }
}
