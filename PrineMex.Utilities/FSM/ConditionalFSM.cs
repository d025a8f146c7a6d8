namespace PrineMex.Utilities.FSM
{
    /// <summary>
    /// A state machine whose transitions each carry a condition: from its start state it moves, each time
    /// TryApplyTransitions is called, along the first transition (in the order added) out of the current state whose
    /// condition holds, if any. MetricsJob drives its polling states with it.
    /// </summary>
    public class ConditionalFSM<TState> where TState : struct
    {
        private readonly List<(TState From, Func<bool> Condition, TState To)> _transitions = new();

        public TState CurrentState { get; private set; }

        public ConditionalFSM<TState> AddConditionalTransition(TState from, Func<bool> condition, TState to)
        {
            _transitions.Add((from, condition ?? throw new ArgumentNullException(nameof(condition)), to));
            return this;
        }

        public ConditionalFSM<TState> AddStartState(TState state)
        {
            CurrentState = state;
            return this;
        }

        /// <summary>Takes at most one transition; true when the state changed.</summary>
        public bool TryApplyTransitions()
        {
            foreach (var (from, condition, to) in _transitions)
            {
                if (EqualityComparer<TState>.Default.Equals(from, CurrentState) && condition())
                {
                    CurrentState = to;
                    return true;
                }
            }
            return false;
        }
    }
}
