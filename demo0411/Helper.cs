/*
 * Holds one User19Context instance shared through the static DbContext field.
 */
using LanvaNo.Context;

namespace demo0411 {
    public static class Helper {
        public static User19Context DbContext = new User19Context();
    }
}
