/*
 * Turns a JoinType into a new joiner. Asf yields an AsfJoiner, and any other value yields null.
 */
namespace Fenletor.Media.Edition
{
    public class MediasJoinerFactory
    {
        public enum JoinType
        {
            Asf = 0
        }

        public IMediasJoiner GetJoiner(JoinType type)
        {
            switch (type)
            {
                case JoinType.Asf:
                    return new AsfJoiner();
                default:
                    return null;
            }
        }
    }
}
