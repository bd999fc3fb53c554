/*
 * Runs the site's admin area: a login action writes a marker into session state, and the content
 * actions each check that marker before listing, adding, replacing or deleting rows through one
 * data context held by the controller. The image sections (weddings, kids, brands, portraits,
 * events, products, packages) share one pattern: a list action shows rows and copies an optional
 * error string into ViewBag.Message, an add action saves an upload into a folder under
 * Content/images and stores its virtual path, an update action points one row at a new upload, and
 * a delete action removes one row. Errors travel back to the list action as a query-string
 * parameter on a redirect. Orders can be removed or moved into delivered records, while feedback
 * and comments can only be listed and removed. The context is released when the controller is
 * disposed.
 */
using Brownie.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
namespace Brownie.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// One context per controller instance, used by every action of the request. Adds, removes
        /// and edits made through it reach the database only when SaveChanges is called, and
        /// Dispose at the end of the class releases it.
        /// </summary>
        private Database1Entities3 e = new Database1Entities3();

        /// <summary>
        /// Judges a file by its name's extension alone, through the MimeMapping table; the uploaded
        /// bytes are never looked at. For example, "cake.PNG" maps to "image/png" and passes, while
        /// "notes.txt" maps to "text/plain" and fails. A null name is replaced with an empty string
        /// before the lookup, so it is handled like a name without an extension.
        /// </summary>
        private static bool IsImageFile(string fileName)
        {
            string mime = MimeMapping.GetMimeMapping(fileName ?? "");
            // Because the prefix comparison ignores case, any image subtype that the table returns
            // is accepted.
            return mime.StartsWith("image/", StringComparison.OrdinalIgnoreCase);
        }
        // GET: Admin
        //Index
        public ActionResult Index(string error = "")
        {
            // Opening the login page clears the session marker, so visiting it signs out whoever
            // was signed in. The error argument is filled only when Admincheck redirects here
            // after a failed attempt.
            Session["id"] = null;
            ViewBag.Message = error;
            return View();

        }
        public ActionResult Admincheck()
        {
            // Request's indexer looks the key up across the query string, the posted form, cookies
            // and server variables, so the values may come from any of these.
            string email = Request["name"];
            string password = Request["password"];
            // Both values are compared to fixed literals with case-sensitive string equality; no
            // stored account is consulted.
            if ((password == "CHANGE_ME_PASSWORD") && (email == "siteadmin"))
            {
                // The value "admin" matters only to orders(), which compares against it. The other
                // actions check only that the marker is not null.
                Session["id"] = "admin";
                return RedirectToAction("main");
            }

            else
            {
                
                // The message reaches Index as a query-string value, and Index then shows it
                // through ViewBag.Message.
                return RedirectToAction("Index", new { error = "Email or password is Incorrect" });
                
            }
        }

        //logout
        public ActionResult Logout()
        {
            // After Abandon the next request begins a new session in which "id" is null, so the
            // content actions send the browser back to Index.
            Session["id"] = "";
            Session.Abandon();
            return RedirectToAction("Index");
        }

        /////////////main page
        public ActionResult main()
        {
            // Reaching the main page needs only a non-null marker, with no check of its value.
            if (Session["id"] != null)
            {
                return View();
            }
            return RedirectToAction("Index");

        }



        //////WEDDING
        public ActionResult Addwed(string error = "")
        {
            // This guard, repeated in each content action below, turns a missing session marker
            // into a redirect to the login page instead of the requested content.
            if (Session["id"] != null)
            {
                ViewBag.Message = error;

                // Sorting by descending Id puts the most recently added rows first. The query does
                // not run until the foreach below enumerates it.
                var h = from n in e.Weddings
                        orderby n.Id descending

                        select n;
                List<Wedding> lis = new List<Wedding>();
                // Copying into a list runs the query while the context is still open, so the view
                // receives loaded objects rather than a live query.
                foreach (var item in h)
                {
                    lis.Add(item);

                }

                return View(lis);
            }
            else
            {
                return RedirectToAction("Index");
            }
        }




        /// <summary>
        /// Adds a wedding image. The steps run in this order: reject a missing file, reject a
        /// non-image name, reject a name already stored, save the file, then insert the row. Any
        /// rejection returns before disk or database is touched.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult wed(HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                Wedding w = new Wedding();
                if (file != null)
                {
                    // GetFileName drops any directory part the browser sent, so only the bare name
                    // is used both on disk and in the stored path.
                    var fileName = Path.GetFileName(file.FileName);

                    if (!IsImageFile(fileName))
                    {
                        return RedirectToAction("Addwed", new { error = "Only image files can be uploaded!" });
                    }
                    // MapPath turns the virtual folder into the physical folder of the running
                    // site. The folder is not created here and must already exist.
                    var path = Path.Combine(Server.MapPath("~/Content/images/wedding/zoom/"), fileName);
                    // Every wedding row is fetched and compared in memory; a stored pathzoom equal
                    // to the new virtual path stops the upload. Because the comparison is exact
                    // string equality, "A.jpg" and "a.jpg" count as different names.
                    var exists = from n in e.Weddings
                                 select n;
                    string exist = "~/Content/images/wedding/zoom/" + fileName;
                    foreach (var item in exists)
                    {
                        if (item.pathzoom == exist)
                        {
                            return RedirectToAction("Addwed", new { error = "Image already exist!" });
                        }
                    }
                    // The file is written before the row is saved, so if SaveChanges throws, the
                    // file stays on disk with no row pointing at it.
                    file.SaveAs(path);
                    w.pathzoom = "~/Content/images/wedding/zoom/" + fileName;
                    // Every new wedding row gets these same two fixed values; only pathzoom
                    // depends on the upload.
                    w.paththumb = "happy";
                    w.size = "s";
                    e.Weddings.Add(w);
                    e.SaveChanges();
                    return RedirectToAction("Addwed");


                }
                // A post without a file returns to the list with no message and no change.
                return RedirectToAction("Addwed");

            }
            else
            {
                return RedirectToAction("Index");
            }



        }





        /// <summary>
        /// First throws InvalidOperationException when no wedding has this id, so an unknown id
        /// produces an error rather than a redirect.
        /// </summary>
        public ActionResult UpdateWed(int id)
        {

            if (Session["id"] != null)
            {
                var a = e.Weddings.First(p => p.Id == id);
                return View(a);
            }
            else
            {
                return RedirectToAction("Index");
            }
            
        }

        /// <summary>
        /// Points an existing wedding at a newly uploaded image. A missing file or a non-image name
        /// sends the browser back to this record's edit page with no message. A duplicate name
        /// sends it to the list with an error.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult updateW(int id, HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {

                // The row is loaded before the file is checked, so an unknown id throws even when
                // no file was sent.
                var s = e.Weddings.First(b => b.Id == id);
                if (file != null && IsImageFile(file.FileName))
                {


                    var fileName = Path.GetFileName(file.FileName);
                    // The duplicate test runs in the database and skips the record being edited.
                    // For example, if record 5 already stores ".../zoom/a.jpg", uploading "a.jpg"
                    // again for record 5 passes, and the save below overwrites the existing file.
                    // The same name for record 6 is refused.
                    if (e.Weddings.Any(n => n.Id != id && n.pathzoom == "~/Content/images/wedding/zoom/" + fileName))
                    {
                        return RedirectToAction("Addwed", new { error = "Image already exist!" });
                    }

                    var path = Path.Combine(Server.MapPath("~/Content/images/wedding/zoom/"), fileName);
                    // The previous image file of this record is left where it was; only the stored
                    // path moves to the new file.
                    file.SaveAs(path);

                    s.pathzoom = "~/Content/images/wedding/zoom/" + fileName;
                    // Only pathzoom changes. The paththumb and size values set when the row was
                    // added stay as they were.
                    e.SaveChanges();
                    return RedirectToAction("Addwed");

                }
                else
                {
                    return RedirectToAction("UpdateWed", new { id = id });
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }


        //////delete wedding
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult deletewed(int id)
        {
            if (Session["id"] != null)
            {
                // Only the database row is removed; nothing here touches the image file that the
                // row pointed to. An unknown id throws from First.
                var ss = e.Weddings.First(p => p.Id == id);
                e.Weddings.Remove(ss);
                e.SaveChanges();
                return RedirectToAction("Addwed");
            }
            else
            {
                return RedirectToAction("Index");
            }

        }

        //////////////////Kids gallery

        ////list of kid
        public ActionResult kids(string error = "")
        {
            if (Session["id"] != null)
            {
                ViewBag.Message = error;
                // Kids images are listed newest first and copied into a list before the view
                // renders, the same way as the wedding list.
                var kd = from n in e.kids
                         orderby n.Id descending

                         select n;
                List<kid> k = new List<kid>();
                foreach (var item in kd)
                {
                    k.Add(item);

                }
                return View(k);

            }
            else
            {
                return RedirectToAction("Index");
            }
        }

        public ActionResult Updatekid(int id)
        {
            if (Session["id"] != null)
            {
                // First throws when no kid row has this id.
                var a = e.kids.First(p => p.Id == id);
                return View(a);
            }
            else
            {
                return RedirectToAction("Index");
            }
        }
        /// <summary>
        /// Adds a kids image with the same order of checks as wed: file present, image name, no
        /// existing row with the same path, then save the file and insert. Unlike weddings, only a
        /// single path column is set.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult addkids(HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                kid k = new kid();

                if (file != null)
                {
                    var fileName = Path.GetFileName(file.FileName);

                    if (!IsImageFile(fileName))
                    {
                        return RedirectToAction("kids", new { error = "Only image files can be uploaded!" });
                    }
                    var path = Path.Combine(Server.MapPath("~/Content/images/kids/"), fileName);
                    string exists = "~/Content/images/kids/" + fileName;
                    var exist = from n in e.kids
                                select n;
                    // The whole kids table is read into memory for this comparison, so the cost
                    // grows with the number of rows.
                    foreach (var item in exist)
                    {
                        if (item.path == exists)
                        {
                            return RedirectToAction("kids", new { error = "Image already exist!" });
                        }
                    }
                    // As with weddings, the file is written before the insert, so a failed
                    // SaveChanges leaves the file on disk with no row.
                    file.SaveAs(path);
                    k.path = "~/Content/images/kids/" + fileName;
                    e.kids.Add(k);
                    e.SaveChanges();
                    return RedirectToAction("kids");
                }
                else
                {
                    return RedirectToAction("kids");
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }

        ////////delete kid
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult deletekid(int id)
        {
            if (Session["id"] != null)
            {
                // Removes only the kid row; the file under Content/images/kids stays on disk.
                var ss = e.kids.First(p => p.Id == id);
                e.kids.Remove(ss);
                e.SaveChanges();
                return RedirectToAction("kids");
            }
            else
            {
                return RedirectToAction("Index");
            }
        }

        //////update kid image
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult updatek(int id, HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                // The record is loaded first, so an unknown id throws before the upload is
                // examined.
                var s = e.kids.First(b => b.Id == id);
                if (file != null && IsImageFile(file.FileName))
                {


                    var fileName = Path.GetFileName(file.FileName);
                    // Rows other than this one are checked, so re-uploading the name the record
                    // already stores is allowed and overwrites the same file.
                    if (e.kids.Any(n => n.Id != id && n.path == "~/Content/images/kids/" + fileName))
                    {
                        return RedirectToAction("kids", new { error = "Image already exist!" });
                    }

                    var path = Path.Combine(Server.MapPath("~/Content/images/kids/"), fileName);
                    file.SaveAs(path);

                    s.path = "~/Content/images/kids/" + fileName;
                    e.SaveChanges();
                    return RedirectToAction("kids");

                }
                else
                {
                    // Without a usable image the browser returns to this record's edit page, with
                    // no message given.
                    return RedirectToAction("Updatekid", new { id = id });
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }


                ///////////////////////////////////////           orders

        ///////////////all order/////
        public ActionResult orders()
        {
            if (Session["id"] != null)
            {
                try
                {
                    // Unlike the other actions, the order list also requires the marker to equal
                    // "admin", so a session holding any other non-null value is sent back to
                    // Index.
                    if (Session["id"].ToString() == "admin")
                    {

                        var ord = from n in e.Orders
                                  orderby n.Id descending

                                  select n;
                        List<Order> order = new List<Order>();
                        foreach (var item in ord)
                        {
                            order.Add(item);

                        }
                        return View(order);

                    }
                    else
                    {
                        return RedirectToAction("Index");
                    }


                }
                catch (Exception)
                {
                    // Any exception thrown while checking the marker or reading the orders becomes
                    // a plain redirect to the login page, without an error message.
                    return RedirectToAction("Index");
                }

            }
            else
            {
                return RedirectToAction("Index");
            }
        }

        ///////remove single  order///
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult RemOrder(int id)
        {
            if (Session["id"] != null)
            {
                // Deletes the order outright without keeping a delivered copy. DelOrder below is
                // the action that keeps one.
                var se = e.Orders.First(b => b.Id == id);
                e.Orders.Remove(se);
                e.SaveChanges();
                return RedirectToAction("orders");
            }
            else
            {
                return RedirectToAction("Index");
            }


        }

        ////delete order and record in delivered
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DelOrder(int id)
        {
            if (Session["id"] != null)
            {
                // Moves one order into the delivered table by copying five fields. The Id is not
                // copied, so the delivered row gets its own key.
                var s = e.Orders.First(b => b.Id == id);
                var k = new Delivered();
                k.Name = s.Name;
                k.Message = s.Message;
                k.Time = s.Time;
                k.Contact_num = s.Contact_num;
                k.category = s.category;
                e.Delivereds.Add(k);
                // Two separate saves run: the delivered copy is committed first and the order is
                // removed second. If the second save fails, the order remains and its delivered
                // copy exists too.
                e.SaveChanges();
                e.Orders.Remove(s);
                e.SaveChanges();
                return RedirectToAction("orders");
            }
            else
            {
                return RedirectToAction("Index");
            }


        }


        ////////////  delivered orders////////
        public ActionResult deliveredOrders()
        {
            if (Session["id"] != null)
            {
                // Delivered records are listed newest first by their own Id, which reflects when
                // each was moved rather than when the order was placed.
                var dt = from n in e.Delivereds
                         orderby n.Id descending

                         select n;
                List<Delivered> del = new List<Delivered>();
                foreach (var item in dt)
                {
                    del.Add(item);

                }
                return View(del);
            }
            else
            {
                return RedirectToAction("Index");
            }

        }



        /// delete single delivered order
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult RemDelOrder(int id)
        {
            if (Session["id"] != null)
            {
                // Removes one delivered record; the original order was already deleted when it was
                // moved.
                var de = e.Delivereds.First(b => b.Id == id);
                e.Delivereds.Remove(de);
                e.SaveChanges();
                return RedirectToAction("deliveredOrders");
            }
            else
            {
                return RedirectToAction("Index");
            }


        }

        /////////////////////////        Feedback
        ////////////////feedback////////list//
        public ActionResult feedback()
        {
            if (Session["id"] != null)
            {
                // Contact rows are listed newest first; the controller only reads and deletes
                // them.
                var cont = from n in e.Contacts
                           orderby n.Id descending

                           select n;
                List<Contact> cnt = new List<Contact>();
                foreach (var item in cont)
                {
                    cnt.Add(item);

                }
                return View(cnt);
            }
            else
            {
                return RedirectToAction("Index");
            }
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delfeedback(int id)
        {
            if (Session["id"] != null)
            {
                // First throws when no contact row has this id.
                var de = e.Contacts.First(b => b.Id == id);
                e.Contacts.Remove(de);
                e.SaveChanges();
                return RedirectToAction("feedback");
            }
            else
            {
                return RedirectToAction("Index");
            }


        }




        ////////delete brand
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult deletebrand(int id)
        {
            if (Session["id"] != null)
            {
                // Removes only the brand row; the image file under Content/images/brand stays on
                // disk.
                var ss = e.brands.First(p => p.Id == id);
                e.brands.Remove(ss);
                e.SaveChanges();
                return RedirectToAction("brand");
            }
            else
            {
                return RedirectToAction("Index");
            }

        }


        ////////// Brand
        public ActionResult brand(string error = "")
        {
            if (Session["id"] != null)
            {
                ViewBag.Message = error;
                // The query variable reuses the name of the brand type; inside this method "brand"
                // refers to the query except where it is used as a type, as in the List
                // declaration.
                var brand = from n in e.brands
                            orderby n.Id descending

                            select n;
                List<brand> bran = new List<brand>();
                foreach (var item in brand)
                {
                    bran.Add(item);

                }
                return View(bran);

            }
            else
            {
                return RedirectToAction("Index");
            }

        }

        /// <summary>
        /// Adds a brand image with the same sequence as the other add actions: file present, image
        /// name, no row with the same virtual path, then write the file and insert the row.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult addbrand(HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                brand br = new brand();

                if (file != null)
                {
                    var fileName = Path.GetFileName(file.FileName);

                    if (!IsImageFile(fileName))
                    {
                        return RedirectToAction("brand", new { error = "Only image files can be uploaded!" });
                    }
                    var path = Path.Combine(Server.MapPath("~/Content/images/brand/"), fileName);
                    string exists = "~/Content/images/brand/" + fileName;
                    // Brand rows are all loaded and compared in memory against the full virtual
                    // path.
                    var exist = from n in e.brands
                                select n;
                    foreach (var item in exist)
                    {
                        if (item.path == exists)
                        {
                            return RedirectToAction("brand", new { error = "Image already exist!" });
                        }
                    }
                    file.SaveAs(path);
                    br.path = "~/Content/images/brand/" + fileName;
                    e.brands.Add(br);
                    e.SaveChanges();
                    return RedirectToAction("brand");
                }
                else
                {
                    return RedirectToAction("brand");
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }



        public ActionResult UpdateBrand(int id)
        {

            if (Session["id"] != null)
            {

                // First throws when no brand has this id.
                var a = e.brands.First(p => p.Id == id);
                return View(a);
            }
            else
            {
                return RedirectToAction("Index");
            }
           


            
        }


        //////update brand image
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult updateB(int id, HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                // As in the other update actions, the row is loaded before the upload is checked.
                // A missing file or non-image name returns to this brand's edit page.
                var s = e.brands.First(b => b.Id == id);
                if (file != null && IsImageFile(file.FileName))
                {


                    var fileName = Path.GetFileName(file.FileName);
                    // Excluding this record's own id lets an image be replaced by a file with the
                    // same name, which overwrites that file on disk.
                    if (e.brands.Any(n => n.Id != id && n.path == "~/Content/images/brand/" + fileName))
                    {
                        return RedirectToAction("brand", new { error = "Image already exist!" });
                    }

                    var path = Path.Combine(Server.MapPath("~/Content/images/brand/"), fileName);
                    file.SaveAs(path);

                    s.path = "~/Content/images/brand/" + fileName;
                    e.SaveChanges();
                    return RedirectToAction("brand");

                }
                else
                {
                    return RedirectToAction("UpdateBrand", new { id = id });
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }


        /////////portrait/////////
        public ActionResult portrait(string error = "")
        {
            // The message is stored before the session check, but a missing marker still redirects
            // to Index, so only signed-in sessions see it.
            ViewBag.Message = error;
            if (Session["id"] != null)
            {
                var portra = from n in e.portraits
                             orderby n.Id descending

                             select n;
                List<portrait> port = new List<portrait>();
                foreach (var item in portra)
                {
                    port.Add(item);

                }
                return View(port);

            }
            else
            {
                return RedirectToAction("Index");
            }


        }


        /// <summary>
        /// Adds a portrait image using the shared add sequence, redirecting to the portrait list
        /// with a message on a non-image or duplicate name.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult addportrait(HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                portrait por = new portrait();

                if (file != null)
                {
                    var fileName = Path.GetFileName(file.FileName);

                    if (!IsImageFile(fileName))
                    {
                        return RedirectToAction("portrait", new { error = "Only image files can be uploaded!" });
                    }
                    var path = Path.Combine(Server.MapPath("~/Content/images/portrait/"), fileName);
                    string exists = "~/Content/images/portrait/" + fileName;
                    // Every portrait row is read here to look for an identical stored path.
                    var exist = from n in e.portraits
                                select n;
                    foreach (var item in exist)
                    {
                        if (item.path == exists)
                        {
                            return RedirectToAction("portrait", new { error = "Image already exist!" });
                        }
                    }
                    file.SaveAs(path);
                    por.path = "~/Content/images/portrait/" + fileName;
                    e.portraits.Add(por);
                    e.SaveChanges();
                    return RedirectToAction("portrait");
                }
                else
                {
                    return RedirectToAction("portrait");
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }






        //////update  image
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult updateportrait(int id, HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                if (file != null)
                {
                    if (!IsImageFile(file.FileName))
                    {
                        return RedirectToAction("portrait");
                    }
                    // Because this lookup comes after the file checks, an unknown id throws only
                    // when a valid image was posted.
                    var se = e.portraits.First(b => b.Id == id);


                    var fileName = Path.GetFileName(file.FileName);
                    // The record itself is excluded from the duplicate test, so the same name can
                    // be posted again for it.
                    if (e.portraits.Any(n => n.Id != id && n.path == "~/Content/images/portrait/" + fileName))
                    {
                        return RedirectToAction("portrait", new { error = "Image already exist!" });
                    }

                    var path = Path.Combine(Server.MapPath("~/Content/images/portrait/"), fileName);
                    file.SaveAs(path);

                    se.path = "~/Content/images/portrait/" + fileName;
                    e.SaveChanges();

                    return RedirectToAction("portrait");

                }
                else
                {
                    return RedirectToAction("portrait");
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }


        ////////delete portrait
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult deleteportrait(int id)
        {
            if (Session["id"] != null)
            {
                // Only the portrait row is removed; its file remains in the portrait folder.
                var ss = e.portraits.First(p => p.Id == id);
                e.portraits.Remove(ss);
                e.SaveChanges();
                return RedirectToAction("portrait");
            }
            else
            {
                return RedirectToAction("Index");
            }
        }

        public ActionResult UpdatePort(int id)
        {
            if (Session["id"] != null)
            {
                // First throws when no portrait has this id.
                var a = e.portraits.First(p => p.Id == id);
                return View(a);
            }
            else
            {
                return RedirectToAction("Index");
            }

        }


        //////update portrait image
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult updateP(int id, HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                // The record is loaded before the upload is examined, so an unknown id throws even
                // without a file.
                var s = e.portraits.First(b => b.Id == id);
                if (file != null && IsImageFile(file.FileName))
                {


                    var fileName = Path.GetFileName(file.FileName);
                    if (e.portraits.Any(n => n.Id != id && n.path == "~/Content/images/portrait/" + fileName))
                    {
                        return RedirectToAction("portrait", new { error = "Image already exist!" });
                    }

                    var path = Path.Combine(Server.MapPath("~/Content/images/portrait/"), fileName);
                    file.SaveAs(path);

                    s.path = "~/Content/images/portrait/" + fileName;
                    e.SaveChanges();
                    return RedirectToAction("portrait");

                }
                else
                {
                    // A missing or non-image file sends the browser back to UpdatePort for this
                    // id, not to the list.
                    return RedirectToAction("UpdatePort", new { id = id });
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }




        //////////////////// events//////////

        ///////events
        public ActionResult events(string error = "")
        {
            if (Session["id"] != null)
            {
                ViewBag.Message = error;
                // Events are listed newest first by Id, and the list is built before the view
                // renders.
                var ev = from n in e.Events
                         orderby n.Id descending

                         select n;
                List<Event> evt = new List<Event>();
                foreach (var item in ev)
                {
                    evt.Add(item);

                }
                return View(evt);

            }
            else
            {
                return RedirectToAction("Index");
            }


        }

        ////////delete event
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult deleteEvent(int id)
        {
            if (Session["id"] != null)
            {
                // Only the event row is removed; its file in the Event folder stays.
                var ss = e.Events.First(p => p.Id == id);
                e.Events.Remove(ss);
                e.SaveChanges();
                return RedirectToAction("events");
            }
            else
            {
                return RedirectToAction("Index");
            }

        }

        /// <summary>
        /// Adds an event image with the shared add sequence. Files go to the "Event" folder, whose
        /// capital letter must match the stored path prefix used by updateE.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult addEvent(HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                Event evnt = new Event();

                if (file != null)
                {
                    var fileName = Path.GetFileName(file.FileName);

                    if (!IsImageFile(fileName))
                    {
                        return RedirectToAction("events", new { error = "Only image files can be uploaded!" });
                    }
                    var path = Path.Combine(Server.MapPath("~/Content/images/Event/"), fileName);
                    string exists = "~/Content/images/Event/" + fileName;
                    // All event rows are loaded and compared in memory to the new virtual path.
                    var exist = from n in e.Events
                                select n;
                    foreach (var item in exist)
                    {
                        if (item.path == exists)
                        {
                            return RedirectToAction("events", new { error = "Image already exist!" });
                        }
                    }
                    file.SaveAs(path);
                    evnt.path = "~/Content/images/Event/" + fileName;
                    e.Events.Add(evnt);
                    e.SaveChanges();
                    return RedirectToAction("events");
                }
                else
                {
                    return RedirectToAction("events");
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }



        public ActionResult UpdateEvent(int id)
        {
            if (Session["id"] != null)
            {
                // First throws when no event has this id.
                var a = e.Events.First(p => p.Id == id);
                return View(a);
            }
            else
            {
                return RedirectToAction("Index");
            }


        }


        //////update event image
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult updateE(int id, HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                // The event is loaded before the file is checked, so an unknown id throws even
                // without an upload.
                var s = e.Events.First(b => b.Id == id);
                if (file != null && IsImageFile(file.FileName))
                {


                    var fileName = Path.GetFileName(file.FileName);
                    // Rows other than this event are checked, so replacing an image with one of
                    // the same name overwrites the existing file.
                    if (e.Events.Any(n => n.Id != id && n.path == "~/Content/images/Event/" + fileName))
                    {
                        return RedirectToAction("events", new { error = "Image already exist!" });
                    }

                    var path = Path.Combine(Server.MapPath("~/Content/images/Event/"), fileName);
                    file.SaveAs(path);

                    s.path = "~/Content/images/Event/" + fileName;
                    e.SaveChanges();
                    return RedirectToAction("events");

                }
                else
                {
                    return RedirectToAction("UpdateEvent", new { id = id });
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }

        ///  fine art gallery//////




        ////product/////
        public ActionResult product(string error = "")
        {
            if (Session["id"] != null)
            {
                ViewBag.Message = error;
                // Unlike most lists here, products are not sorted, so their order is whatever the
                // database returns.
                return View(e.products.ToList());
            }
            else
            {
                return RedirectToAction("Index");
            }


        }

        ////////delete product
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult deleteproduct(int id)
        {
            if (Session["id"] != null)
            {
                // Only the product row is removed; its file under Content/images/product is left
                // on disk.
                var ss = e.products.First(p => p.Id == id);
                e.products.Remove(ss);
                e.SaveChanges();
                return RedirectToAction("product");
            }
            else
            {
                return RedirectToAction("Index");
            }
        }
        /// <summary>
        /// Adds a product image with the shared add sequence, redirecting to the product list with
        /// a message when the name is not an image or is already stored.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult addproduct(HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                product pr = new product();

                if (file != null)
                {
                    var fileName = Path.GetFileName(file.FileName);

                    if (!IsImageFile(fileName))
                    {
                        return RedirectToAction("product", new { error = "Only image files can be uploaded!" });
                    }
                    var path = Path.Combine(Server.MapPath("~/Content/images/product/"), fileName);
                    string exists = "~/Content/images/product/" + fileName;
                    // Every product row is read into memory to look for the same virtual path.
                    var exist = from n in e.products
                                select n;
                    foreach (var item in exist)
                    {
                        if (item.path == exists)
                        {
                            return RedirectToAction("product", new { error = "Image already exist!" });
                        }
                    }
                    file.SaveAs(path);
                    pr.path = "~/Content/images/product/" + fileName;
                    e.products.Add(pr);
                    e.SaveChanges();
                    return RedirectToAction("product");
                }
                else
                {
                    return RedirectToAction("product");
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }




        /// <summary>
        /// Shows the edit page for one product. First throws when no product has this id.
        /// </summary>
        public ActionResult UpdateFine(int id)
        {

            if (Session["id"] != null)
            {
                var a = e.products.First(p => p.Id == id);
                return View(a);
            }
            else
            {
                return RedirectToAction("Index");
            }





        }

        //////update product image
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult updateF(int id, HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                // The product is loaded before the upload is checked, so an unknown id throws even
                // without a file.
                var s = e.products.First(b => b.Id == id);
                if (file != null && IsImageFile(file.FileName))
                {


                    var fileName = Path.GetFileName(file.FileName);
                    // Excluding the record's own id lets the same file name be uploaded again for
                    // it, which overwrites the file on disk.
                    if (e.products.Any(n => n.Id != id && n.path == "~/Content/images/product/" + fileName))
                    {
                        return RedirectToAction("product", new { error = "Image already exist!" });
                    }

                    var path = Path.Combine(Server.MapPath("~/Content/images/product/"), fileName);
                    file.SaveAs(path);

                    s.path = "~/Content/images/product/" + fileName;
                    e.SaveChanges();
                    return RedirectToAction("product");

                }
                else
                {
                    // Without a usable image the browser returns to UpdateFine for this product,
                    // with no message.
                    return RedirectToAction("UpdateFine", new { id = id });
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }

        //////////// show comment

        public ActionResult Showcomment()
        {
            if (Session["id"] != null)
            {
                // Comments are passed to the view unsorted, in the order the database returns
                // them.
                return View(e.comments.ToList());
            }
            else
            {
                return RedirectToAction("Index");
            }




        }



        /////remve comment
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult RemCmnt(int id)
        {
            if (Session["id"] != null)
            {
                // First throws when no comment has this id; otherwise the row is deleted and the
                // list reloads.
                var se = e.comments.First(b => b.Id == id);
                e.comments.Remove(se);
                e.SaveChanges();
                return RedirectToAction("Showcomment");
            }
            else
            {
                return RedirectToAction("Index");
            }


        }



        /////////////////////package

        public ActionResult package(string error = "")
        {
            if (Session["id"] != null)
            {
                ViewBag.Message = error;
                // Packages are sorted newest first and copied into a list before the view renders.
                var pk = from n in e.packages
                         orderby n.Id descending

                         select n;

                List<package> p = new List<package>();
                foreach (var item in pk)
                {
                    p.Add(item);

                }
                return View(p);
            }
            else
            {
                return RedirectToAction("Index");
            }


        }
        /// <summary>
        /// Adds a package image. Unlike the other add actions, a non-image name returns to the list
        /// without an error message, and the duplicate check runs as a single database query rather
        /// than loading every row.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult addpkg(HttpPostedFileBase file)
        {
            if (Session["id"] != null)
            {
                package pk = new package();
                if (file != null)
                {
                    var fileName = Path.GetFileName(file.FileName);

                    if (!IsImageFile(fileName))
                    {
                        return RedirectToAction("package");
                    }
                    // For example, posting "gold.jpg" when a row already stores
                    // "~/Content/images/pkg/gold.jpg" stops here, before anything is written to
                    // disk.
                    if (e.packages.Any(n => n.path == "~/Content/images/pkg/" + fileName))
                    {
                        return RedirectToAction("package", new { error = "Image already exist!" });
                    }
                    var path = Path.Combine(Server.MapPath("~/Content/images/pkg/"), fileName);
                    // The file is saved before the row is inserted, so a failed SaveChanges leaves
                    // the file in the pkg folder with no row.
                    file.SaveAs(path);

                    pk.path = "~/Content/images/pkg/" + fileName;
                    e.packages.Add(pk);
                    e.SaveChanges();
                    return RedirectToAction("package");
                }
                return RedirectToAction("package");
            }
            else
            {
                return RedirectToAction("Index");
            }


        }


        ////////delete pkg
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult deletepkg(int id)
        {
            if (Session["id"] != null)
            {
                // Only the package row is removed; the file in the pkg folder stays.
                var ss = e.packages.First(p => p.Id == id);
                e.packages.Remove(ss);
                e.SaveChanges();
                return RedirectToAction("package");
            }
            else
            {
                return RedirectToAction("Index");
            }

        }

        /// <summary>
        /// Releases the shared context when MVC disposes the controller at the end of the request.
        /// It is released only when disposing is true, which is the call from Dispose() rather than
        /// from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                e.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
