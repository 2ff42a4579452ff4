/*
 * Game-specific exception deriving from ApplicationException, marked serializable and offering the
 * usual three constructors.
 */
using System;

namespace Eel
{
[global::System.Serializable]
public class GameException : ApplicationException
{
    public GameException() { }
    public GameException(string message) : base(message) { }
    public GameException(string message, Exception inner) : base(message, inner) { }
}
}
