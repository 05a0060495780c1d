/*
 * Contract for a timed table step that runs as a Unity coroutine.
 */
using System.Collections;

public interface IBaseSequence {
    IEnumerator DoSequence();
}
