using System;

namespace Fenletor.CalvaZa.Core.Object
{
    /// <summary>
    /// Classe User Defined Event
    /// </summary>
    public class ProgressEvent
    {
        /// <summary>
        /// Number of the step
        /// </summary>
        public int Step { get; set;}
        /// <summary>
        /// Number of steps
        /// </summary>
        public int TotalSteps { get; set; }
        /// <summary>
        /// Value of the progression
        /// </summary>
        public int Progression { get; set;}
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Progression">Value of the progression</param>
        public ProgressEvent(int Progression)
        {
            // Step and TotalSteps keep their default of 0 with this constructor.
            this.Progression = Progression;
        }
        /// <summary>
        /// The argument order is totalSteps first, then step, which differs from the property
        /// order.
        /// </summary>
        public ProgressEvent(int totalSteps, int step, int progression)
        {
            this.Step = step;
            this.TotalSteps = totalSteps;
            this.Progression = progression;
        }
    }
}
