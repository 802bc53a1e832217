/*
 * Models a user-notice policy qualifier: an optional reference (an organization plus notice
 * numbers) followed by optional explicit text, with a constructor that fills in the text.
 */
using System;

namespace CSPLibNET
{
    public class SPUserNotice : Sequence {
        public Sequence noticeRef = new Sequence();
        public AnyString	Organization = new AnyString();
        public Sequence		noticeNumbers = new Sequence();
        public AnyString explicitText = new AnyString();

        public SPUserNotice(){
            add(
                    noticeRef.add(Organization).add(noticeNumbers).optional()
                        );
            add(explicitText.optional());
        }

        public SPUserNotice(String text) : this(){
            settext(text);
        }

        /// <summary>
        /// Sets the text with tag 12 and marks it updated, so the optional field is written on
        /// encoding. Returns this for chaining.
        /// </summary>
        internal SPUserNotice settext(String text){
            explicitText.hastag=12;
            explicitText.value=text;
            explicitText.updated();
            return this;
        }

        public static String getoid() {
            return "1.2.840.113549.1.9.16.5.2";
        }

        public override object Clone() {
            return new SPUserNotice();
        }
    }
}
