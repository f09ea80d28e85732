/*
 * Holds a status's title, explanation and cause as three plain strings.
 */
namespace Flowgorithm {

    public class StatusDescription {
        public string Title;
        public string About;
        public string Cause;

    }
}
