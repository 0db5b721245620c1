/*
 * Small string helpers for trimming spaces, splitting and joining on a separator, cutting
 * backslash paths, parsing hex, printing a marked range and removing line breaks and tabs, plus a
 * parser for C-style function headers. functionItem splits a header such as "int add(int a, int
 * b)" into return type, name and argument pairs using trim, explode, implode and append from func.
 * get_arglist then joins the pairs back into an argument list string.
 */
using System;
using System.Collections;
using System.Globalization;

namespace EF
{
    public class func
    {
        public static string trim(string Text)
        {
            // Null and strings made only of spaces both give an empty string; only the space
            // character is stripped from the ends, so "  a b " gives "a b" and tabs and line
            // breaks stay.
            if (Text == null){return "";}
            string new_text=Text.Replace(" ","");
            if (new_text.Length==0){return "";}
            while(Text.StartsWith(" ")){Text=Text.Remove(0,1);}
            while(Text.EndsWith(" ")){Text=Text.Remove(Text.Length-1,1);}
            return Text;
        }
        public static string trim_special(string Text)
        {
            if (Text == null){return "";}
            string new_text=Text.Replace(" ","");
            if (new_text.Length==0){return "";}
            // Every CRLF pair is removed, including ones in the middle, after the all-space test,
            // so " \r\n" passes that test and then trims down to an empty string.
            Text=Text.Replace("\r\n","");
            while(Text.StartsWith(" ")){Text=Text.Remove(0,1);}
            while(Text.EndsWith(" ")){Text=Text.Remove(Text.Length-1,1);}
            return Text;
        }
        public static ArrayList explode(string seperator, string text)//the strings in text are seperated with a seperator
        {
			ArrayList ret=new ArrayList();
			// Empty pieces are dropped, so explode(",", "a,,b,") gives "a" and "b"; empty text
			// gives an empty list, and an empty separator gives the whole text as one item.
			if(text.Length==0){return ret;}
			if(seperator.Length==0){ret.Add(text); return ret;}
			int pos=0;
			int prev=0;
			while((pos=text.IndexOf(seperator,prev))!=-1)
			{
				string tmp=text.Substring(prev,pos-prev);
				if (tmp.Length>0)
				{
					ret.Add(tmp);
				}
				prev=pos+seperator.Length;
			}
			string str=text.Substring(prev,text.Length-prev);//put the remaining text in another string, so the last seperator is not save
			if (str.Length>0)
			{
				ret.Add(str);
			}
			return ret;
        }
        public static string implode(string glue, ArrayList arr)//the strings in "arr" are joined with "glue"
        {
			string ret="";
			// The glue goes only between items, so three items with ", " give "a, b, c", and an
			// empty list gives an empty string.
			for (int i=0;i<arr.Count;i++)
			{
				ret+=arr[i];
				if (i!=arr.Count-1)
				{
					ret+=glue;
				}
			}

			return ret;
        }

        public static string get_filename(string name)
        {
            // Takes the text after the last backslash; with no backslash LastIndexOf gives -1, pos
            // becomes 0 and the whole name is returned.
            int pos=name.LastIndexOf("\\");
            pos++;
            return name.Substring(pos,name.Length-pos);
        }
        public static string get_path(string name)
        {
            // Takes the text before the last backslash, so "C:\dir\f.txt" gives "C:\dir"; name has
            // to contain a backslash, since otherwise the length passed to Substring is -1.
            int pos=name.LastIndexOf("\\");
            pos++;
            return name.Substring(0,pos-1);
        }
        public static int hexstring_to_int(string hexstring)
        {
            // Expects plain hex digits with no prefix: "FF" gives 255, and an eight-digit value
            // with the top bit set, such as "FFFFFFFF", comes back negative (-1).
            return Int32.Parse(hexstring,NumberStyles.HexNumber);
        }
        public static string [] append(string[] arr, string text)
        {
            // Writes text into the first null slot and returns the same array it was given; if no
            // slot is null, the text is not stored.
            int num=arr.Length;
            for (int i=0;i<num;i++)
            {
                if (arr[i]==null)
                {
                    arr[i]=text;
                    break;
                }
            }
            return arr;
        }
        public static void print_position(string text, int start)
        {
            EF.func.print_position(text,start,1);
        }
        /// <summary>
        /// Wraps the chosen range in » and «, so ("abcdef", 2, 2) prints "ab»cd«ef"; a range past
        /// the end prints a message instead.
        /// </summary>
        public static void print_position(string text, int start, int length)
        {
            if (start>text.Length)
            {
                Console.WriteLine("'start' is outside the string '"+text+"'");
                return;
            }
            if (start+length>text.Length)
            {
                Console.WriteLine("'start+length' is outside the string '"+text+"'");
                return;
            }
            string before=text.Substring(0,start);
            string tap=text.Substring(start,length);
            string after=text.Substring(start+length,text.Length-(start+length));
            Console.WriteLine(before+"»"+tap+"«"+after);
        }
        public static string remove_crap(string text)
        {
            text=text.Replace("\r\n","");
            text=text.Replace("\n","");
            text=text.Replace("\t","");
            // One Replace pass turns four spaces into two and three spaces into two, so the loop
            // repeats until no double space is left; only CRLF, LF and tab are removed, and a lone
            // CR stays.
            while(text.IndexOf("  ")!=-1)
            {
                text=text.Replace("  "," ");
            }
            return text;
        }
    }
    class functionItem
    {
        // contains data about a function: name, argcount, parameters & values
        public               string   returnvalue;
        public               string   name;
        public               int      argcount;
        /// <summary>
        /// Argument types and names fill these 255-slot arrays from index 0 through append, so
        /// index i of both arrays belongs to the same argument.
        /// </summary>
        public        string     []argnames  = new string[255];
        public        string     []argvalues = new string[255];
        
        public functionItem(string input)
        {
            int index_start,index_end;
            index_start=input.IndexOf("(");
            // Without "(" the object keeps its defaults: name and returnvalue null and argcount 0.
            if (index_start==-1){return;}
            string erg=input.Substring(0,index_start);
            // get name
            ArrayList funcdef=EF.func.explode(" ",erg);
            if (funcdef.Count==1)
            {
                returnvalue="";
                name=erg;
            }else
            {
                // The last word is the name and the words before it the return type, e.g.
                // "unsigned int f(" gives "unsigned int" and "f".
                name=funcdef[funcdef.Count-1].ToString();
                funcdef.RemoveAt(funcdef.Count-1);
                returnvalue=EF.func.implode(" ",funcdef);
            }
            
            // get args
            index_start=index_start+1;// skip '('
            index_end=input.IndexOf(")");
            if (index_end==-1){return;}
            // Only the text up to the first ")" is read and split at commas with empty pieces
            // dropped, so "()" gives argcount 0.
            erg=input.Substring(index_start,index_end-index_start);
            erg=EF.func.trim(erg);
            funcdef=EF.func.explode(",",erg);
            argcount=0;
            if (funcdef.Count!=0)
            {
                for (int i=0;i<funcdef.Count;i++)
                {
                    erg=funcdef[i].ToString();
                    // The last space splits each piece into type and name: " unsigned int n" gives
                    // " unsigned int" and "n", and pieces after the first keep the leading space
                    // left by the comma split.
                    index_end=erg.LastIndexOf(" ");
                    argvalues=EF.func.append(argvalues,erg.Substring(0,index_end));
                    argnames=EF.func.append(argnames,erg.Substring(index_end+1));
                    argcount++;
                }
            }
        }
        public string get_arglist()
        {
            string ret="";
            for (int i=0;i<argcount;i++)
            {
                if (i!=0){ret=ret+", ";}
                ret=ret+argvalues[i]+" "+argnames[i];
            }
            return ret;
        }
    }
}
