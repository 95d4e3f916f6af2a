using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using nsoftware.core;
using nsoftware.core.j2cs;
namespace nsoftware.core {
internal class ipm80ht: ipm80hi,ipm80bv {
private int action=0;  // Action currently being performed.
private bool useTempFile=true;  // If true, the message body is built in a temporary file.
private bool overrideFilename=false;  // If true, changes attachment names to Content-ID's
// (used in CreateHTMLMailing).
private bool parseHtml=false;  // If true, the HTML body is parsed.
private bool keepWhitespace=false;  // If true, leaves inner whitespace alone when input is parsed
private bool bodyBuilt=false;
private j2cs.ipm80i images=new j2cs.ipm80i();
private j2cs.ipm80i stylesheets=new j2cs.ipm80i();
private j2cs.ipm80i attachments=new j2cs.ipm80i();

protected internal j2cs.ipm80f qw=null;
private j2cs.ipm80k textBody=null,htmlText=null;
private string mimeHeaders=ipm80h4.km,
currentDirectory=ipm80h4.km,
htmlBodyFile=ipm80h4.km,
htmlBody=ipm80h4.km,
tempFilePath=ipm80h4.km;
private int messageTextEncoding=1;
private string outerContentType="";

// Source stream of the HTML body
private j2cs.ipm80g htmlBodyStream=null;
private ipm80f5 htmlParser=null;

private ipm80aa events=null;

public ipm80ht(Object owner, Object context):base(owner,context){
// Initializes the part.
if(owner is ipm80aa) {
events=(ipm80aa) owner;
}
textBody=new j2cs.ipm80k();
htmlText=new j2cs.ipm80k();

// For HTMLBody/CreateHTMLMailing
htmlParser=new ipm80f5(this,context);
// Preserve HTML comments:
htmlParser.ar("HTMLComments=true");
}

public override void cc(Object owner) {
if(owner is ipm80aa) {
events=(ipm80aa) owner;
}
base.cc(owner);
}

public override void cd() {
runAction(1);
}

public void k() {
runAction(0);
}

public override string ce() { // It's assumed that if a message has parts, a "boundary" has been generated
return base.ce()+mimeHeaders;
}

public string q() {
return tempFilePath;
}
public void i(string path) {
tempFilePath=ipm80dl.j(path);
}

public string l() {
return outerContentType;
}
public void h(string contentType) {
outerContentType=contentType;
}

protected internal virtual bool bu() {
return useTempFile;
}

protected internal void w() { // This method creates the content of the outer message based on what the developer
// has requested.

j2cs.ipm80g body=null;
ipm80dg alternative,message;
int partCount,i;
string charset;
int part;
string imageFile,contentId;
int attachmentIndex;
j2cs.ipm80i parts;
ipm80bo attachment;
int cssIndex;
string cssFile,extension;

if(bu()) {
qw=j2cs.ipm80f.a(tempFilePath);
try {
body=new j2cs.ipm80d(qw);
}
catch (System.IO.IOException) {
throw new ipm80o(306,"Error creating temporary file.");
}
}else {
body=new j2cs.ipm80b();
}

alternative=null;
message=new ipm80dg(null,((ipm80h4) this).w);

partCount=1+images.a()+attachments.a()+stylesheets.a();  // body, images, attachments, css

if(partCount==1 && htmlText.b()==0) { // No parts; the plain text is the whole message.
base.d(textBody.a());
z(ce());
if(bu()) body.d0();
}else {
// Set the message to MIME-encoded
message.ar("MaxParts="+partCount+3);
message.j().Clear();
for(i=0;i<partCount;i++) message.j().Add(new ipm80ef());

if(htmlText.b()>0) { // We could use internal routines and set things directly, but this
// shouldn't impact performance as much as reporting the creation of
// each part in the message
alternative=new ipm80dg(null,((ipm80h4) this).w);
alternative.j().Add(new ipm80ef());
alternative.j().Add(new ipm80ef());
alternative.ar("Charset="+dx());
alternative.f("multipart/alternative");
alternative.a(0,((ipm80h4) this).s.a(textBody.a()));
alternative.c(0,"text/plain");
alternative.a(0,messageTextEncoding);
alternative.a(1,((ipm80h4) this).s.a(htmlText.a()));
alternative.a(1,messageTextEncoding);
alternative.c(1,"text/html");

charset=((ipm80h4) this).s.e();
if(charset.Length>0) {
alternative.e(0,"charset=\""+charset+"\"");
alternative.e(1,"charset=\""+charset+"\"");
}
if(partCount>1) {
// We have images/etc later on.
alternative.u();
message.a(0,alternative.k());
message.a(0,4);
message.d(0,alternative.c());
}else {
alternative.c(body);
mimeHeaders=alternative.c();
base.d(ipm80h4.ko+"This is a message encoded in MIME format."+ipm80h4.ko+ipm80h4.ko);
if(bu()) {
ak(qw.f());
}
}
} else {
// The only part...
if(partCount>1) {
if(((ipm80h4) this).s.e().Length != 0) {
message.a(0,0);
message.e(0,"charset=\""+((ipm80h4) this).s.e()+"\"");
}else {
message.a(0,1);
}
message.c(0,"text/plain");
message.a(0,textBody==null ? ipm80h4.b : ((ipm80h4) this).s.a(textBody.a()));
} else {
base.d(textBody.a());
}
}

if(partCount>1) { // Images and/or attachments
// Clean up message type.
if(outerContentType.Length>0) {
message.f(outerContentType);
}else if(images.a()>0) {
message.f("multipart/related");  // Mixture is related content.
}else {
message.f("multipart/mixed");  // Mixture is all attachments.
}

// Loop through inline images
part=1;
for(i=0;i<images.a();i++) {
imageFile=g(i).b();
imageFile=resolvePath(imageFile);
checkFileExists(imageFile);
contentId=g(i).c();
message.a(part,imageFile);
message.b(part,"<"+contentId+">");
message.f(part,"inline");
message.a(part,2);  // base64, typed by the image
message.c(part,g(i).e());
part++;
}
// Loop through non-inline attachments
for(attachmentIndex=0;attachmentIndex<u();attachmentIndex++) {
parts=message.j();
attachment=(ipm80bo) attachments.d(attachmentIndex);
if(overrideFilename) {
attachment.b(attachment.l());  // Content-ID = Name in HTML mailing
}
parts.b(attachment,part);
part++;
}
// Loop through CSS files
for(cssIndex=0;cssIndex<stylesheets.a();cssIndex++) {
cssFile=getCssName(cssIndex);
contentId=getCssContentId(cssIndex,cssFile);
cssFile=resolvePath(cssFile);
checkFileExists(cssFile);
message.a(part,cssFile);
message.b(part,"<"+contentId+">");
message.a(part,2);
extension="";
if(cssFile.LastIndexOf(".")>=0) {
extension=ipm80dl.a(cssFile,cssFile.LastIndexOf("."));
}
if(extension.Equals(".css")) {
message.a(part,1);
message.c(part,"text/css");
}else {
message.a(part,2);
message.c(part,getCssType(cssIndex));
}
part++;
}

// Write Multipart Body
message.c(body);
mimeHeaders=message.c();
base.d(ipm80h4.ko+"This is a message encoded in MIME format."+ipm80h4.ko+ipm80h4.ko);
if(bu()) {
ak(qw.f());
}
}
}
if(!bu()) { // The body was built in memory; append it to the message text.
base.d(base.i()+ipm80dl.b(((j2cs.ipm80b) body).b()));
}
bodyBuilt=true;
}

private void runAction(int requested) {
bool ok;
if(requested==0) {
dn();
}else if(requested==1) {
lock(((ipm80h4) this).w) {
ok=action==0;
if(!ok) {
throw new ipm80o(166,"Busy performing current action.");
}
v();
action=requested;
}

try {
ok=bodyBuilt;
if(!ok) {
w();
}
l(3);
}
finally {
bodyBuilt=false;
ok=qw!=null;
if(ok) {
try {
qw.i();
}
catch (System.Exception) {
((ipm80h4) this).g(new ipm80o(304,"Could not delete temporary file \""+qw.h()+"\"."));
}
qw=null;
}
lock(((ipm80h4) this).w) {
action=0;
bi();
dy();
}
}
}
}

protected internal override void cf() {
if(attachments!=null) attachments.Clear();
base.cf();

mimeHeaders="";
}

protected internal override string dk(ipm80f4 setting) {
int index;
bool found;
if((found=setting.a("CurrentDirectory"))) {
if(setting.b()) {
return x();
}else {
e(setting.c());
}
}else if((found=setting.a("TempFilePath"))) {
if(setting.b()) {
return q();
}else {
i(setting.c());
}
}else if((found=setting.a("OuterMimeContentType"))) {
if(setting.b()) {
return l();
}else {
h(setting.c());
}
}else if((found=setting.a("OverrideFilename"))) {
if(setting.b()) {
return ipm80h4.km+s();
}else {
c(setting.h());
}
}else if((found=setting.a("AttachmentType"))) {
index=setting.d();
if(setting.b()) {
return ((ipm80bo) attachments.d(index)).g();
}else {
((ipm80bo) attachments.d(index)).l(setting.c());
}
}else if((found=setting.a("MessageTextEncoding"))) {
if(setting.b()) {
return ipm80h4.km+messageTextEncoding;
}else {
messageTextEncoding=setting.g();
}
}else if((found=setting.a("HTMLComments"))) {
return htmlParser.dk(setting);
}else {
return base.dk(setting);
}
return ipm80h4.km;
}

// Main methods
public void a(j2cs.ipm80g stream) {
htmlBodyStream=stream;
parseBody();
}

private void checkFileExists(string fileName) { // Throws an exception if the name cannot be resolved.
if(new j2cs.ipm80f(fileName).g()==false) {
throw new ipm80o(303,"File '"+fileName+"' does not exist.");
}
}

public j2cs.ipm80i r() { // This is the collection of attachments
return attachments;
}

public ipm80bo e(int index) {
f(index);
return (ipm80bo) attachments.b(index);
}
internal void f(int index) { // Checks bounds and initializes
// the attachment (as a subordinate child) if need be.

if(index<0 || index>=attachments.a()) {
throw new ipm80o(202,"Invalid AttachmentIndex.");
}
if((attachments.b(index)==null)) {
attachments.b(new ipm80bo(),index);
}
}

public int u() { // Returns the total count of attachments currently defined.
return attachments.a();
}

private void setAttachmentCount(int count) { // count is the number of attachments to make accessible.
// If number of attachments > current attachment count,
// new (empty) attachments will be created (as subordinate
// children).
if(count>=0) {
attachments.a(count);
}
}

public bool s() {
return overrideFilename;
}
public void c(bool value) {
overrideFilename=value;
}

public void j(string fileName) {  // Adds an attachment from a file; the filename must exist.
setAttachmentCount(u()+1);
e(u()-1).a(fileName);
}

private void resetResources() { // Reset images and CSSs
images.Clear();
stylesheets.Clear();
}

private void parseBody() {
resetResources();  // possibly new contents
textBody.a(0);
htmlText.a(0);
keepWhitespace=false;
htmlParser.m();  // reset HTML parser

htmlParser.aq(dx());  // base location

System.IO.TextReader reader;
int count;
char[] buffer=new char[4096];
try {
j2cs.ipm80g file;
if(htmlBody.Length>0 || htmlBodyStream!=null) {
if(htmlBody.Length>0) {
reader=new System.IO.StringReader(htmlBody);
}else {
reader=new System.IO.StreamReader(j2cs.ipm80g.a(htmlBodyStream));
}
while((count=reader.Read(buffer,0,buffer.Length))>0) {
if(parseHtml) {
htmlParser.a(buffer,0,count);
}else {
htmlText.a(buffer,0,count);
}
}
}

if(htmlBodyFile.Length>0) {
file=null;
try {
file=new j2cs.ipm80c(htmlBodyFile);
reader=new System.IO.StreamReader(j2cs.ipm80g.a(file));
while((count=reader.Read(buffer,0,buffer.Length))>0) {
if(parseHtml) {
htmlParser.a(buffer,0,count);
}else {
htmlText.a(buffer,0,count);
}
}
}
finally {
try {
if(file!=null) file.d0();
}
catch (System.Exception) {
}
}
}
}
catch (System.IO.IOException) {
throw new ipm80o(305,"Cannot read file.");
}
htmlParser.f(false);  // done with this
}

public ipm80av g(int index) {
h(index);
return (ipm80av) images.b(index);
}
internal void h(int index) { // Checks bounds and initializes
// the image (as a subordinate child) if need be.

if(index<0 || index>=images.a()) {
throw new ipm80o(202,"Inavlid ImageIndex.");
}
if((images.b(index)==null)) {
images.b(new ipm80av(),index);
}
}

public j2cs.ipm80i j() { // This is the collection of images
return images;
}

public string m() { // The modified contents of the body text.
return htmlText.a();
}

public void g(string html) { // Allows hard-coding of HTML body into message.
htmlBody=html;
parseBody();  // Reset images and CSSs
}

public string x() {
return currentDirectory;
}
public void e(string directory) {
if(directory.Equals("")) {
directory=".";
}
currentDirectory=directory;
}

private string resolvePath(string fileName) {
if(System.IO.Path.IsPathRooted(fileName)) {
return fileName;
}else return new j2cs.ipm80f(currentDirectory,fileName).f();
}

public string t() {
return htmlBodyFile;
}
public void f(string fileName) { // When this is set, also update CurrentDirectory
htmlBodyFile=ipm80dl.j(fileName);
parseBody();
if(fileName.Length>0) {
e(ipm80dl.a(fileName,0,fileName.LastIndexOf(j2cs.ipm80f.a())+1));
}
}

private string makeContentId(string name) {
j2cs.ipm80k id=new j2cs.ipm80k();
int i;
for(i=0;i<name.Length;i++) {
char c=name[i];
if(char.IsLetterOrDigit(c)) {
id.a(c);
}else {
id.a((object)(int)c);
}
}
return id.a();
}

private int findResource(string name, j2cs.ipm80i list) {
for(int i=0;i<list.a();i++) {
if(((ipm80dm) list.b(i)).d().Equals(name)) return i;
}
return -1;
}
private string getContentId(int index, j2cs.ipm80i list, string name) { // index is the index number required; when it is -1 or out of range,
// the entry is looked up by name and added if missing.

name=ipm80dl.b(3,name);

if(index==-1 || index>=list.a()) {
index=findResource(name,list);
}
if((index==-1)) { // We need to add the file
string extension=name.LastIndexOf(".")>=0 ? ipm80dl.a(name,name.LastIndexOf(".")) : "";
if(ipm80dl.c(extension,".GIF")) {
list.Add(new ipm80av(name, makeContentId(name), "image/gif"));
}else if(ipm80dl.c(extension,".JPG") || ipm80dl.c(extension,".JPEG")) {
list.Add(new ipm80av(name, makeContentId(name), "image/jpeg"));
                    } else {
list.Add(new ipm80av(name, makeContentId(name), "application/binary"));
                    }

index=list.a() - 1;
}

string contentId=((ipm80av) list.b(index)).c();  // Content-ID
if(contentId==null) ((ipm80av) list.b(index)).c(contentId=makeContentId(name));
return contentId;
}

private string getImageContentId(int index, string name) {
return getContentId(index,images,name);
}
private string getCssContentId(int index, string name) {
return getContentId(index,stylesheets,name);
}
private string getCssName(int index) {
return ((ipm80dm) stylesheets.b(index)).d();
}
private string getCssType(int index) {
return ((ipm80dm) stylesheets.b(index)).e();
}

public string i() {  // This is the property we hold onto and make life easier for the developer.
return textBody.a();
}

public void d(string text) {  // Adds the text so it gets parsed in the main body
textBody.a(0);
if(text != null) textBody.a(text);
}

public bool y() {
return parseHtml;
}
public void b(bool value) {
parseHtml=value;
}

// Processing utilities
public override void cg(string name, int index, string description, string data) {
if(events!=null) events.a(name,index,description);
}
public override void ch(int index, string text) {
if(events!=null) events.b(index,text);
}
public override void ci(int index) {
if(events!=null) events.a(index);
}
public override void cj(int index, long position, byte[] data) {
if(events!=null) events.a(index,position,((ipm80a7) this).m[index].a(position));
}
public override void ck(int index) {
if(events!=null) events.b(index);
}
public override void dv(int code, string description) {
if(events!=null) events.a(code,description);
}

public void cl(byte[] data) {  // byte array represents an array of chars
bool inWhitespace=false;  // When true, whitespace is out.
char last;
string text;
int i;
char c;
if(textBody.b() > 0) { // It's not the first;
last=ipm80dl.b(textBody,textBody.b() - 1);
if(last == ' ' || last == '\n') {
inWhitespace=true;  // Don't put any more whitespace in the body's version.
}
}
text=ipm80dl.b(data);
for(i=0;i<text.Length;i++) {
c=text[i];
switch(c) {

case '\t':
case '\n':
case '\r':
case ' ':
htmlText.a(c);
if(keepWhitespace) {
textBody.a(c);  // retain whitespace
}else {
if(inWhitespace) {
break;
}
textBody.a(' ');  // One space
}
inWhitespace=true;
break;
case '\u0001':
textBody.a('<');
inWhitespace=false;
htmlText.a("&lt;");
break;
case '\u0002':
textBody.a('>');
inWhitespace=false;
htmlText.a("&gt;");
break;
case '\u0003':
textBody.a('&');
inWhitespace=false;
htmlText.a("&amp;");
break;
case '\u0004':
textBody.a(' ');
inWhitespace=true;
htmlText.a("&nbsp;");
break;
case '\u0005':
textBody.a('"');
inWhitespace=false;
htmlText.a("&quot;");
break;
default:
textBody.a(c);
inWhitespace=false;
htmlText.a(c);
break;
}
}
}

public void cm(string text, string value) {

}

public void cn(string text) {

}

public void co(string text) {
char last;
if(textBody.b() > 0) { // Need a trailing space in HTML body version
last=ipm80dl.b(textBody,textBody.b() - 1);
if(last != ' ' && last != '\n') textBody.a(' ');
}
htmlText.a(text);
}

public void cp(string entity, string[] result) { // entity is the entity text, e.g., gt; result returns the entity's marker character
if(ipm80dl.c(entity,"lt")) {
result[0]="\u0001";
}else if(ipm80dl.c(entity,"gt")) {
result[0]="\u0002";
}else if(ipm80dl.c(entity,"amp")) {
result[0]="\u0003";
}else if(ipm80dl.c(entity,"nbsp")) {
result[0]="\u0004";
}else if(ipm80dl.c(entity,"quot")) {
result[0]="\u0005";
}
}

public void cq(string tagText, string tag, string tagName, bool isEmpty) { // tagText is the tag text, everything between the < and the >,
// e.g., /html, tag is the identified tag to be processed.
// tagName is the name of the tag in upper-case. isEmpty means treat
// as empty tag, e.g., "BR".
int i;
ipm80aj attribute;
string name,value;
bool isImage,isLink,isBody,isRemote;
char quote;
char[] chars;
int j;

htmlText.a("<").a(tagName);

isImage=ipm80dl.c(tagName,"IMG");
isLink=ipm80dl.c(tagName,"LINK");
isBody=ipm80dl.c(tagName,"BODY");
if(ipm80dl.c(tagName,"PRE")) keepWhitespace=true;

for(i=0;i<htmlParser.y.a();i++) {
attribute=(ipm80aj) htmlParser.y.b(i);
name=attribute.b();
value=attribute.a();
htmlText.a(" "+name);
if(value.Length>0) { // Add the value as appropriate
isRemote=value.IndexOf("://")>=0;
quote=value.IndexOf("\"")>0 ? '\'' : '"';
htmlText.a("="+quote);

if(isImage && !isRemote && ipm80dl.c(name,"SRC")) {
if(value.StartsWith("data:")) {
htmlText.a(value);
}else {
htmlText.a("cid:"+getImageContentId(-1,value));
}
}else if(isLink && !isRemote && ipm80dl.c(name,"HREF") && value[0] != '/') {
htmlText.a("cid:"+getCssContentId(-1,value));  // Just the URL and file inside the HREF
}else if(isBody && !isRemote && ipm80dl.c(name,"BACKGROUND")) {
htmlText.a("cid:"+getCssContentId(-1,value));
}else {
// We parse the characters in the value here, just like processed characters.
chars=value.ToCharArray();
for(j=0;j<chars.Length;j++) {
switch(chars[j]) {

case '\u0001':
htmlText.a("&lt;");
break;
case '\u0002':
htmlText.a("&gt;");
break;
case '\u0003':
htmlText.a("&amp;");
break;
case '\u0004':
htmlText.a("");
break;
case '\u0005':
htmlText.a("&quot;");
break;
default:
htmlText.a(chars[j]);
break;
}
}
}
htmlText.a(quote);
}
}

htmlText.a(">");
if(ipm80dl.c(tagName,"P")) {
textBody.a("\r\n\r\n");
}else if(ipm80dl.c(tagName,"BR") || ipm80dl.c(tagName,"LI") || ipm80dl.c(tagName,"DT") || ipm80dl.c(tagName,"DD") || ipm80dl.c(tagName,"UL") || ipm80dl.c(tagName,"H1") || ipm80dl.c(tagName,"H2") || ipm80dl.c(tagName,"H3") || ipm80dl.c(tagName,"H4") || ipm80dl.c(tagName,"H5") || ipm80dl.c(tagName,"H6") || ipm80dl.c(tagName,"H7") || ipm80dl.c(tagName,"H8") || ipm80dl.c(tagName,"H9") || ipm80dl.c(tagName,"DIV")) {
textBody.a("\r\n");
}
}

public void cr(string tagText, string tag, string tagName, bool isEmpty) {
if(ipm80dl.c(tagName,"PRE")) {
keepWhitespace=false;
}
if(isEmpty==false) {
htmlText.a("</"+tagName+">");
}
}

public void cs(string text) {
htmlText.a("<?"+text+">");
}

public void ct(string text) {
htmlText.a("<!--"+text+"-->");
}

public void cu(string text, string content) { // text is the tag text, everything between the < and the >,
// e.g., /html, content is the identified tag to be processed
if(text.ToLower().StartsWith("if")||ipm80dl.c(text,"endif")) {
htmlText.a("<!["+text+"]>");
}else {
htmlText.a("<![ "+text+" ["+content+"]]>");
}
}

public void cv(string text) {
htmlText.a("<!"+text+">");
}

} // end of ipm80ht

} // end of nsoftware.core
