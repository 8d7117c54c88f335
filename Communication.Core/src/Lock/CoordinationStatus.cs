/*
 * Names three possible outcomes: all done, timed out, or cancelled.
 */
using System.Threading;

namespace Communication.Core.Lock
{
    enum CoordinationStatus { AllDone, Timeout, Cancel }
}
